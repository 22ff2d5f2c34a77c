using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace Tests
{
    public class DicoTransTests
    {
        // The translation server's stand-in, on a free port of 127.0.0.1 for the whole run.
        static readonly int port = StartServer();

        /// <summary>
        /// Start(0) lets the OS pick a free loopback port. Serve loops forever, so it runs on a
        /// background thread that cannot keep the test process alive.
        /// </summary>
        static int StartServer()
        {
            TcpListener listener = TransServer.Start(0);
            new Thread(() => TransServer.Serve(listener)) { IsBackground = true }.Start();
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        // A server on a free port of 127.0.0.1 that takes one client, answers it as the stand-in does
        // or not at all, then closes its sending side.
        static Task<Socket> Listen(bool answer, out int listenPort)
        {
            // Start also reloads words.txt into the shared dictionary, writing the same entries
            // again.
            TcpListener listener = TransServer.Start(0);
            listenPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            // Accepts exactly one client. The socket is returned so the test can inspect the
            // server's end after the call.
            return Task.Run(() =>
            {
                Socket server = listener.AcceptSocket();
                if (answer) TransServer.Answer(new NetworkStream(server));
                // Shutting down the sending side makes the client read end of stream right after
                // the answer, or at once when there is no answer.
                server.Shutdown(SocketShutdown.Send);
                return server;
            });
        }

        static DicoTrans.DicoTrans Client()
        {
            var trans = new DicoTrans.DicoTrans { fservers = new[] { "127.0.0.1" }, fport = port };
            trans.setKey("test-key");
            return trans;
        }

        [Fact]
        public void Trans_TranslatesKnownWordsAndKeepsTheRest()
        {
            // Matching is done on lowercased words, so "Hello" finds the entry for hello. The
            // comma, the space and the "!" come back unchanged.
            Assert.Equal("안녕하세요, 좋은 세계!", Client().Trans("Hello, good world!", "en2ko"));
        }

        [Fact]
        public void Trans_ClosesItsConnectionBeforeItReturns()
        {
            var trans = Client();
            // The out argument redirects this client to the one-shot listener before the call.
            Task<Socket> accept = Listen(true, out trans.fport);
            Assert.Equal("안녕하세요", trans.Trans("hello", "en2ko"));
            // The request is read, so the server's end reads as ended only once the client has closed.
            Socket server = accept.Result;
            // Poll reports readable with nothing available only at end of stream.
            Assert.True(server.Poll(0, SelectMode.SelectRead) && server.Available == 0);
        }

        [Fact]
        public void Trans_FailsWhenTheServerClosesBeforeTheLengthLine()
        {
            var trans = Client();
            Listen(false, out trans.fport);
            Task<string> call = Task.Run(() => trans.Trans("hello", "en2ko"));
            // If the call hangs, Wait returns false after 5 s, nothing is thrown, and the
            // assertion fails. A failure inside the call arrives wrapped in AggregateException.
            Assert.Throws<AggregateException>(() => call.Wait(5000));
        }

        [Fact]
        public void TransArray_GivesOneResultPerText_KeepingTheSeparatorInsideAText()
        {
            // "@$$@" inside one text must not split it, so there are still three results for three
            // inputs.
            Assert.Equal(new[] { "빨간 사과", "고양이 @$$@ 개", "책" },
                Client().TransArray(new[] { "red apple", "cat @$$@ dog", "book" }, "en2ko"));
        }

        [Fact]
        public void TransHTML_TranslatesTextAndAttributesKeepingTags()
        {
            // The title and alt values are translated, the empty title stays empty, and the tags
            // stay as they are.
            Assert.Equal("<p title=\"안녕하세요 세계\">좋은 아침</p><img alt=사과 title=\"\"><span>빨간 책</span>",
                Client().TransHTML("<p title=\"hello world\">good morning</p><img alt=apple title=\"\"><span>red book</span>", "en2ko"));
        }

        [Theory]
        [InlineData("<div> <img title='cat'> </div>", "<div> <img title='고양이'> </div>")]
        [InlineData("hello<b>world</b>", "안녕하세요<b>세계</b>")]
        [InlineData("dog<img alt=\"cat\">", "개<img alt=\"고양이\">")]
        [InlineData("<table class=\"red\"><tr><td style='color:red'>apple</td></tr></table>", "<table class=\"red\"><tr><td style='color:red'>사과</td></tr></table>")]
        public void TransHTML_Rules(string html, string expected)
        {
            // The cases cover single-quoted attributes, text outside tags, and class and style
            // values, which keep "red" untranslated.
            Assert.Equal(expected, Client().TransHTML(html, "en2ko"));
        }
    }
}

// Stand-in for the translation server: answers DicoTrans's exchange on 127.0.0.1 and translates
// word by word from words.txt (direction, word, translation, tab-separated), leaving unknown
// words and every other character as they are.
// Usage: mono TransServer.exe <port>
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using ICSharpCode.SharpZipLib.BZip2;

public static class TransServer
{
    static readonly Dictionary<string, string> words = new Dictionary<string, string>();

    public static void Main(string[] args)
    {
        TcpListener listener = Start(int.Parse(args[0]));
        Console.WriteLine("translation stand-in on " + listener.LocalEndpoint);
        Serve(listener);
    }

    public static TcpListener Start(int port)
    {
        foreach (string line in File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "words.txt")))
        {
            string[] parts = line.Split('\t');
            words[parts[0] + "\t" + parts[1]] = parts[2];
        }
        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        return listener;
    }

    public static void Serve(TcpListener listener)
    {
        while (true)
        {
            using (TcpClient client = listener.AcceptTcpClient())
            {
                Answer(client.GetStream());
            }
        }
    }

    // Request: key hash, direction and compressed length on CRLF lines, the bzip2-compressed UTF-8
    // text, then CRLF. Answer: the compressed length on a CRLF line, then the compressed result.
    // A request that can't be read still gets an answer, an empty text, since the client waits.
    public static void Answer(NetworkStream stream)
    {
        string result = "";
        try
        {
            string key = ReadLine(stream);
            string direction = ReadLine(stream);
            byte[] text = Read(stream, int.Parse(ReadLine(stream)));
            if (Encoding.UTF8.GetString(Read(stream, 2)) != "\r\n")
            {
                throw new InvalidDataException("the request does not end in CRLF");
            }
            Console.WriteLine("key " + key + ", " + direction);
            string source = new StreamReader(new BZip2InputStream(new MemoryStream(text)), Encoding.UTF8).ReadToEnd();
            result = Regex.Replace(source, @"\w+", word =>
            {
                string translation;
                return words.TryGetValue(direction + "\t" + word.Value.ToLowerInvariant(), out translation) ? translation : word.Value;
            });
        }
        catch (Exception ex)
        {
            Console.WriteLine("bad request: " + ex.Message);
        }
        MemoryStream compressed = new MemoryStream();
        using (BZip2OutputStream bzip = new BZip2OutputStream(compressed, 9))
        {
            byte[] bytes = Encoding.UTF8.GetBytes(result);
            bzip.Write(bytes, 0, bytes.Length);
        }
        byte[] answer = compressed.ToArray();
        byte[] header = Encoding.UTF8.GetBytes(answer.Length + "\r\n");
        stream.Write(header, 0, header.Length);
        stream.Write(answer, 0, answer.Length);
    }

    static string ReadLine(Stream stream)
    {
        List<byte> line = new List<byte>();
        int b;
        while ((b = stream.ReadByte()) != '\n')
        {
            if (b < 0) throw new EndOfStreamException();
            if (b != '\r') line.Add((byte)b);
        }
        return Encoding.UTF8.GetString(line.ToArray());
    }

    static byte[] Read(Stream stream, int count)
    {
        byte[] bytes = new byte[count];
        for (int done = 0, n; done < count; done += n)
        {
            if ((n = stream.Read(bytes, done, count - done)) == 0) throw new EndOfStreamException();
        }
        return bytes;
    }
}

/*
 * Translates plain text, arrays of strings or HTML through a remote TCP service. Trans connects to
 * one of fservers at random and sends a UTF-8 header (key, type, byte count), then the
 * BZip2-compressed UTF-8 text. It reads back a length line and that many compressed bytes, and
 * decompresses them into the result. TransArray sends many strings in one Trans call by joining
 * them with a separator and splitting the reply. TransHTML has htmlParse swap each text run and
 * alt/title value for an indexed placeholder, collecting the originals in fvalues; after
 * translation, htmlApplyResult writes them back. fi, fhtml and fvalues carry state from parse to
 * apply, so calls on one instance must not overlap.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Net.Sockets;
using System.Net;
using ICSharpCode.SharpZipLib.BZip2;

namespace DicoTrans
{
    public class DicoTrans
    {
        /// <summary>
        /// Next placeholder index while parsing; it always equals fvalues.Count, because each
        /// increment comes with one Add.
        /// </summary>
        public int fi;
        /// <summary>
        /// HTML with placeholders, still carrying the "&lt;blank&gt;" prefix until htmlApplyResult
        /// removes it.
        /// </summary>
        public string fhtml;
        public string[] fservers = new string[2] { "server1.translation.example", "server2.translation.example" };
        public int fport = 8246;
        /// <summary>
        /// Sent as the first header line; set through setKey.
        /// </summary>
        private string fkeyhash = "";
        /// <summary>
        /// "tag" takes one or more adjacent tags plus the whitespace after them, and "text" the run
        /// up to the next angle bracket. For "&lt;b&gt; Hi&lt;/b&gt;" the first match has tag
        /// "&lt;b&gt; " and text "Hi", and the second has tag "&lt;/b&gt;" and empty text.
        /// </summary>
        private Regex htmlEx = new Regex(@"(?<tag>(?:(?:<[^>]+>)[\s\r\n]*)+)(?<text>[^<>]*)", RegexOptions.Singleline);
        /// <summary>
        /// Matches an alt or title attribute whose value is either quoted with ' or " (a closing
        /// quote after a backslash does not end it) or unquoted up to a space or '&gt;'.
        /// </summary>
        private Regex attrEx = new Regex(@"(?<attr>alt|title)=(?:(?<quote>['\x22])(?<value>.*?)(?<!\\)\k<quote>|(?<unquotedvalue>[^ >]+))", RegexOptions.IgnoreCase);
        /// <summary>
        /// Matches a placeholder "#$:n:$#" and captures n; \x24 is '$'.
        /// </summary>
        private Regex applyEx = new Regex(@"#\x24:(?<idx>\d+):\x24#");
        private Regex splitEx = new Regex(@"@\x24{2}@");
        /// <summary>
        /// Extracted strings indexed by placeholder number, replaced by their translations in
        /// TransHTML.
        /// </summary>
        public List<string> fvalues = new List<string>();
        public void setKey(string keyHash)
        {
            fkeyhash = keyHash;
        }
        public string Trans(string transText, string transType)
        {
            Random rand = new Random();
            int server_rand = rand.Next(fservers.Length);

            IPHostEntry ipHostInfo = Dns.GetHostEntry(fservers[server_rand]);
            // Only the first resolved address is used.
            IPEndPoint remoteEP = new IPEndPoint(ipHostInfo.AddressList[0], fport);

            using (Socket wSocketClienttcp = new Socket(remoteEP.AddressFamily, SocketType.Stream, ProtocolType.Tcp))
            {
                wSocketClienttcp.Connect(remoteEP);
                if (!wSocketClienttcp.Connected)
                {
                    throw new Exception("connect failed");
                }

                byte[] transTextUTF8Bytes = Encoding.Convert(Encoding.Unicode, Encoding.UTF8, Encoding.Unicode.GetBytes(transText));
                MemoryStream memOut = new MemoryStream();
                BZip2OutputStream compOut = new BZip2OutputStream(memOut, 9);
                compOut.Write(transTextUTF8Bytes, 0, transTextUTF8Bytes.Length);
                compOut.Close();
                byte[] transTextBytes = memOut.ToArray();

                byte[] headerBytes = Encoding.Convert(Encoding.Unicode, Encoding.UTF8,
                                    Encoding.Unicode.GetBytes(fkeyhash + "\r\n" + transType + "\r\n" + Convert.ToString(transTextBytes.Length) + "\r\n"));
                byte[] footerBytes = Encoding.Convert(Encoding.Unicode, Encoding.UTF8, Encoding.Unicode.GetBytes("\r\n"));
                wSocketClienttcp.Send(headerBytes);
                wSocketClienttcp.Send(transTextBytes);
                wSocketClienttcp.Send(footerBytes);

                byte[] recvBytes = new byte[1];
                string lenStr = "";
                // Reads the reply length one byte at a time up to the first CR or LF. One more byte is
                // then consumed, which assumes the line ends in a two-byte CRLF. A server that closes
                // the connection before that fails the call.
                while (true)
                {
                    if (wSocketClienttcp.Receive(recvBytes) == 0)
                    {
                        throw new Exception("connection closed");
                    }
                    if (recvBytes[0] == 13 || recvBytes[0] == 10)
                    {
                        wSocketClienttcp.Receive(recvBytes);
                        break;
                    }
                    lenStr += Convert.ToChar(recvBytes[0]);
                }

                // A line holding anything other than an integer makes Convert.ToInt32 throw.
                int resultLength = Convert.ToInt32(lenStr);
                byte[] buffer = new byte[4096];
                int readLen = wSocketClienttcp.Receive(buffer);
                resultLength -= readLen;
                MemoryStream memIn = new MemoryStream();
                memIn.Write(buffer, 0, readLen);
                // Reads until the declared count is consumed or Receive returns 0 because the peer
                // closed.
                while (resultLength > 0 && readLen > 0)
                {
                    readLen = wSocketClienttcp.Receive(buffer);
                    resultLength -= readLen;
                    memIn.Write(buffer, 0, readLen);
                }
                // The decompressor must read from the start of the buffered bytes.
                memIn.Position = 0; // reset
                BZip2InputStream compIn = new BZip2InputStream(memIn);
                MemoryStream memResult = new MemoryStream();
                readLen = compIn.Read(buffer, 0, buffer.Length);
                memResult.Write(buffer, 0, readLen);
                while ((readLen = compIn.Read(buffer, 0, buffer.Length)) != 0)
                {
                    memResult.Write(buffer, 0, readLen);
                }
                compIn.Close();
                memIn.Close();
                return Encoding.UTF8.GetString(memResult.ToArray());
            }
        }
        /// <summary>
        /// Writes the escaped strings back into the caller's array. The reply has as many elements
        /// as the input only if the service keeps each separator.
        /// </summary>
        public string[] TransArray(string[] transTexts, string transType)
        {
            int i = 0;

            // '@$$@' as spliter
            for (i = 0; i < transTexts.Length; i++)
            {
                transTexts[i] = transTexts[i].Replace("@$$@", "@$#@");
            }
            // For example, ["a","b"] is sent as "a@$$@b".
            string concatResults = Trans(string.Join("@$$@", transTexts), transType);
            string[] result = splitEx.Split(concatResults);

            for (i = 0; i < result.Length; i++)
            {
                result[i] = result[i].Replace("@$#@", "@$$@");
            }
            return result;
        }
        public string TransHTML(string html, string transType)
        {
            htmlParse(html);

            string[] results = TransArray(fvalues.ToArray(), transType);
            
            // Index i of the translations replaces the original for placeholder i.
            fvalues = null;
            fvalues = new List<string>(results);

            return htmlApplyResult();
        }
        private void htmlParse(string html)
        {
            fvalues.Clear();
            fi = 0;
            // "<blank>" means a starting point of parsing.
            fhtml = htmlEx.Replace("<blank>" + html, new MatchEvaluator(htmlParseCallback));
        }
        private string htmlParseCallback(Match match)
        {
            // Only the trimmed text is kept, so whitespace around a text run is not in the output.
            string rtnText = match.Groups["text"].Value.Trim();
            if (rtnText == "")
            {
                // For a whitespace-only run the match is kept unchanged, apart from the attributes
                // inside its tags.
                return attrEx.Replace(match.Value, new MatchEvaluator(htmlParseAttrCallback));
            }
            int idx = fi;
            fi++;
            fvalues.Add(rtnText);
            // idx is taken before attrEx runs on the tags, so the text gets a lower index than the
            // attributes before it: "<img alt=\"x\">Hi" becomes "<img alt=\"#$:1:$#\">#$:0:$#".
            return attrEx.Replace(match.Groups["tag"].Value, new MatchEvaluator(htmlParseAttrCallback)) + "#$:" + idx.ToString() + ":$#";
        }
        private string htmlParseAttrCallback(Match match)
        {
            string rtnText = "";
            // A captured quote means the quoted branch of attrEx matched.
            if (match.Groups["quote"].Value.Trim() != "")
            {
                rtnText = match.Groups["value"].Value.Trim();
                if (rtnText == "")
                {
                    return match.Value;
                }
                int idx = fi;
                fi++;
                fvalues.Add(rtnText);
                // The original quote characters are kept around the placeholder.
                return match.Groups["attr"] + "=" + match.Groups["quote"].Value + "#$:" + idx.ToString() + ":$#" + match.Groups["quote"].Value;
            }
            else
            {
                rtnText = match.Groups["unquotedvalue"].Value.Trim();
                if (rtnText == "")
                {
                    return match.Value;
                }
                int idx = fi;
                fi++;
                fvalues.Add(rtnText);
                return match.Groups["attr"] + "=#$:" + idx.ToString() + ":$#";
            }
        }
        private void htmlApply()
        {
            fhtml = applyEx.Replace(fhtml, new MatchEvaluator(htmlApplyCallback));
        }
        private string htmlApplyCallback(Match match)
        {
            string idx = match.Groups["idx"].Value;
            if (idx == "")
            {
                return "";
            }
            // fvalues needs an entry for every placeholder index, or the lookup throws.
            return fvalues[Convert.ToInt32(idx)];
        }
        private string htmlApplyResult()
        {
            htmlApply();
            // The seven-character "<blank>" prefix lies outside every placeholder, so it survives
            // apply unchanged and is cut here.
            return fhtml.Substring(7, fhtml.Length - 7);
        }
    }
}

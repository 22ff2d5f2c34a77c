// Translates a few texts through DicoTrans: one text, the list, and an HTML fragment built from them.
// Usage: mono Example.exe <server> <port> <key> <direction> <text> [<text> ...]
using System;
using System.Linq;

static class Example
{
    static void Main(string[] args)
    {
        DicoTrans.DicoTrans trans = new DicoTrans.DicoTrans();
        trans.fservers = new string[] { args[0] };
        trans.fport = int.Parse(args[1]);
        trans.setKey(args[2]);
        string[] texts = args.Skip(4).ToArray();

        Console.WriteLine("Trans:      " + trans.Trans(texts[0], args[3]));
        Console.WriteLine("TransArray: " + string.Join(" | ", trans.TransArray((string[])texts.Clone(), args[3])));
        string html = "<p title=\"" + texts[0] + "\">" + string.Join("<br>", texts) + "</p><img alt=" + texts[texts.Length - 1].Split(' ').Last() + ">";
        Console.WriteLine("HTML:       " + html);
        Console.WriteLine("TransHTML:  " + trans.TransHTML(html, args[3]));
    }
}

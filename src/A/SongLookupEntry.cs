/*
 * Holds a lookup text together with its SongInfo.deb key, computed once in the constructor, plus
 * three more strings stored as given.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace A
{
    internal sealed class SongLookupEntry
    {
        public string AB;
        public string CB;
        public string DB;
        public string EB;
        public string FB;

        public SongLookupEntry(string text, string detail, string code, string extra)
        {
            AB = text;
            CB = SongInfo.deb(text);
            EB = detail;
            DB = code;
            FB = extra;
        }
    }
}

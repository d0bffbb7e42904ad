/*
 * Opens a file read-only in the constructor, reads two fixed-size ASCII fields at fixed byte
 * offsets, and returns them as a list, reducing any field that contains a DIVX or XVID tag to just
 * that tag. The stream and reader stay open across calls until Dispose closes them.
 */
namespace Seltator.Utilitaire {
    internal sealed class VideoCodecReader : System.IDisposable {
        private System.IO.FileStream   stream;
        private System.IO.BinaryReader reader;
        private byte[]                 buffer;
        private long                   length;
        private int                    fieldSize = 13;

        /// <summary>
        /// If the file does not exist, the stream and reader stay null, so GetCodecNames returns an
        /// empty list and Dispose does nothing.
        /// </summary>
        public VideoCodecReader (string path) {
            if (!System.IO.File.Exists (path))
                return;

            this.stream = new System.IO.FileStream (path, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
            this.length = this.stream.Length;
            this.reader = new System.IO.BinaryReader (this.stream);
            this.buffer = new byte[this.fieldSize];
        }

        public void Dispose () {
            if (this.reader != null)
                this.reader.Close ();
            // Nulling the fields makes a second Dispose call a no-op and makes later GetCodecNames
            // calls return an empty list.
            this.reader = null;
            if (this.stream != null)
                this.stream.Close ();
            this.stream = null;
        }

        public void Prepare () {
        }

        /// <summary>
        /// When the file is open, the list holds two entries: the field read at firstOffset, then
        /// the field read at secondOffset.
        /// </summary>
        public System.Collections.Generic.List<string> GetCodecNames () {
            System.Collections.Generic.List<string> codecs = new System.Collections.Generic.List<string> ();
            int firstOffset = 14;
            int secondOffset = 18;
            if (this.reader == null)
                return codecs;

            this.reader.BaseStream.Seek (firstOffset, System.IO.SeekOrigin.Begin);
            this.reader.Read (this.buffer, 0, this.fieldSize);
            string codec = System.Text.Encoding.ASCII.GetString (this.buffer);

            // For example, "xxDIVXxxxxxxx" becomes "DIVX", while a field with neither tag is kept
            // as its full 13-character text.
            if (codec.Contains ("DIVX") || codec.Contains ("divx"))
                codec = "DIVX";
            else if (codec.Contains ("XVID"))
                codec = "XVID";

            codecs.Add (codec);

            this.reader.BaseStream.Seek (secondOffset, System.IO.SeekOrigin.Begin);
            this.reader.Read (this.buffer, 0, this.fieldSize);
            codec = System.Text.Encoding.ASCII.GetString (this.buffer);

            if (codec.Contains ("DIVX") || codec.Contains ("divx"))
                codec = "DIVX";
            else if (codec.Contains ("XVID"))
                codec = "XVID";

            codecs.Add (codec);

            return codecs;
        }
    }
}

/*
 * Holds one document's metadata and optional raw bytes as plain settable properties with no logic
 * or validation; reference members stay null and LastUpdated stays DateTime.MinValue until set.
 */
namespace DorteRen
{
    public class DocumentInfo
    {
        public int Id { get; set; }

        public string Title { get; set; }

        public string FileName { get; set; }

        public string ServerFileName { get; set; }

        public string Path { get; set; }

        public System.DateTime LastUpdated { get; set; }

        public string Owner { get; set; }

        public bool IsLink { get; set; }

        public bool IsImage { get; set; }

        public bool IsPublic { get; set; }

        public string ChildDesc { get; set; }

        public byte[] Content { get; set; }
    }
}

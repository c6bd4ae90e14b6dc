/*
 * Reduced document record; note isLink is lower-case, unlike DocumentInfo.IsLink.
 */
namespace DorteRen
{
    public class OppDocumentInfo
    {
        public string FileName { get; set; }

        public bool isLink { get; set; }

        public byte[] Content { get; set; }
    }
}

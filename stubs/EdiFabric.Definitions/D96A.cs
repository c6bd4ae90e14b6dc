// Stand-in for EdiFabric's EDIFACT D96A message classes (EdiFabric.Definitions, which no registry
// serves): the purchase order response, despatch advice and invoice messages, with the members the
// vendor-portal tasks read. EdiFabric.Framework's MESSAGE.DeserializeItem fills them from a message's
// segments by their names: S_<segment tag>, and D_<data element code>_<position in the segment>.
namespace EdiFabric.Definitions.Edifact_D96A_ORDRSP
{
    public class M_ORDRSP
    {
        public S_BGM S_BGM { get; set; }
    }

    /// <summary>Beginning of message.</summary>
    public class S_BGM
    {
        /// <summary>Document/message number.</summary>
        public string D_1004_2 { get; set; }
    }
}

namespace EdiFabric.Definitions.Edifact_D96A_DESADV
{
    public class M_DESADV
    {
        public S_BGM S_BGM { get; set; }
    }

    /// <summary>Beginning of message.</summary>
    public class S_BGM
    {
        /// <summary>Document/message number.</summary>
        public string D_1004_2 { get; set; }
    }
}

namespace EdiFabric.Definitions.Edifact_D96A_INVOIC
{
    public class M_INVOIC
    {
        public S_BGM S_BGM { get; set; }
    }

    /// <summary>Beginning of message.</summary>
    public class S_BGM
    {
        /// <summary>Document/message number.</summary>
        public string D_1004_2 { get; set; }
    }
}

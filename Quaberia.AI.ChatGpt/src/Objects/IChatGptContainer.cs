using System.Collections.Generic;

namespace Quaberia.AI.ChatGpt.Objects
{
    /// <summary>
    /// A record of an input file; the task sets its errors when it fails.
    /// </summary>
    public interface IChatGptRecord
    {
        List<Error> Errors { get; set; }
    }

    /// <summary>
    /// The root of an input file: the records the task processes in order.
    /// </summary>
    public interface IChatGptContainer<TRecord> where TRecord : IChatGptRecord
    {
        List<TRecord> Records { get; }
    }
}

// Stand-in for EdiFabric's message context (EdiFabric.Framework, which no registry serves): the
// message class a message is read into.
using System;

namespace EdiFabric.Framework.Entities
{
    public class MessageContext
    {
        public MessageContext(Type type)
        {
            Type = type;
        }

        public Type Type { get; }
    }
}

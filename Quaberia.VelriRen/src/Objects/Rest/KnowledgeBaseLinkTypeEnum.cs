/*
 * Six kinds of record a knowledge base link can point to, including tickets, issues and time.
 */
using System.Xml.Serialization;

namespace Quaberia.VelriRen.Objects.Rest
{
    public enum KnowledgeBaseLinkTypeEnum
    {
        Activity,
        ProjectIssue,
        KnowledgeBaseArticle,
        ProjectTicket,
        ServiceTicket,
        Time
    }
}

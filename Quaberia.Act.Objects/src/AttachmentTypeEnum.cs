/*
 * Defines two attachment kinds, Attachment and Shortcut, with default numbering zero and one.
 */
namespace Quaberia.Act.Objects
{
    public enum AttachmentTypeEnum
    {
        Attachment,
        Shortcut
    }
}

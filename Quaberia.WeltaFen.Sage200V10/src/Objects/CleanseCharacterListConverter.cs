/*
 * A string list converter whose entries carry the label "character".
 */
using System;
using WeltaFen.Objects;
using Quaberia.Core.TypeConverters;

namespace WeltaFen.Sage200V10.Objects
{
    [Serializable]
    public class CleanseCharacterListConverter : ListConverter<String>
    {
        public CleanseCharacterListConverter()
            : base()
        {
            Label = "character";
        }
    }
}

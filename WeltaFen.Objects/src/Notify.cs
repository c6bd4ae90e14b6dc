/*
 * Holds a notification entry as a name paired with an element string.
 */
using System;


namespace WeltaFen.Objects
{
    [Serializable]
    public class Notify : BaseObject
    {
        public string Name { get; set; }
        public string Element { get; set; }

        public Notify() : base()
        {

        }
    }
}

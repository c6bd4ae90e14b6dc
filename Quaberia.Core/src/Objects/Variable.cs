/*
 * Stores a named QuaberiaObject whose inner value can be kept encrypted in memory and in XML. The
 * Encrypt flag and the private _encrypted flag track whether the stored text is ciphertext. The
 * Value getter hands out a decrypted copy, while the Value setter and the Encrypt setter encrypt
 * or decrypt the stored object in place. ReadXml and WriteXml carry both flags along with the raw
 * stored value, so ciphertext round-trips without being encrypted again.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Quaberia.Common.Encryption;
using Quaberia.Core.Helpers;

namespace Quaberia.Core.Objects
{
    [Serializable]
    public class Variable : IXmlSerializable
    {
        public string Key { get; set; }

        private QuaberiaObject _value;
        public QuaberiaObject Value
        {
            get
            {
                // The stored object keeps the ciphertext; a new object with the decrypted text and
                // the same flags is returned, so changes to it do not reach the stored value.
                if (Encrypt && _encrypted)
                {
                    return new QuaberiaObject
                    {
                       ReadContentsOfFile = _value.ReadContentsOfFile,
                       UseRazorEngine = _value.UseRazorEngine,
                       Type = _value.Type,
                        Value = EncryptionHelper.Decrypt(_value.Value.ToString())
                    };
                }
                return _value;
            }
            set
            {
                // With encryption on, only the encrypted text of the incoming Value is written
                // into the stored object, which must already exist.
                if (Encrypt)
                {
                    _value.Value = EncryptionHelper.Encrypt(value.Value.ToString());
                    _encrypted = true;
                }
                else
                {
                    _value = value;
                }
            }
        }

        private bool _encrypted;

        private bool _encrypt;
        public bool Encrypt
        {
            get
            {
                return _encrypt;
            }
            set
            {
                _encrypt = value;
                // Switching on encrypts the stored text once and switching off decrypts it;
                // setting the same state again does nothing because _encrypted already matches.
                if (_encrypt && !_encrypted)
                {
                    _value.Value = EncryptionHelper.Encrypt(_value.Value.ToString());
                    _encrypted = true;
                }
                else if (!_encrypt && _encrypted)
                {
                    _value.Value = EncryptionHelper.Decrypt(_value.Value.ToString());
                    _encrypted = false;
                }
            }
        }

        public override string ToString()
        {
            return String.Format("{0}: {1}", Key, Value);
        }

        public Variable()
            : this(String.Empty, String.Empty)
        {
            _value = new QuaberiaObject(QuaberiaObjectType.StaticValue);
        }

        public Variable(string key, object value, bool encrypt = false)
            : this(key, new QuaberiaObject(QuaberiaObjectType.StaticValue, value.ToString()), encrypt)
        {
        }

        public Variable(string key, QuaberiaObject value, bool encrypt = false)
        {
            Key = key;
            // Value is assigned before Encrypt because the Encrypt setter reads the stored object.
            // At this point Encrypt is still false, so the Value setter stores the object as
            // given.
            Value = value;
            Encrypt = encrypt;
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            Key = reader.GetAttribute("Key");

            // Writes the fields directly, bypassing the Encrypt setter, so stored ciphertext is
            // not encrypted a second time.
            _encrypt = reader.GetAttribute("Encrypt") == "True" ? true : false;
            _encrypted = reader.GetAttribute("Encrypted") == "True" ? true : false;

            // A non-empty element holds a serialized QuaberiaObject and is read through to its end
            // tag. An empty element supplies a Value attribute and is then stepped past. In either
            // case a failed read falls back to an empty StaticValue object.
            if (!reader.IsEmptyElement)
            {
                reader.ReadStartElement();
                XmlSerializer x = new XmlSerializer(typeof(QuaberiaObject));
                try
                {
                    _value = (QuaberiaObject)x.Deserialize(reader);
                }
                catch
                {
                    _value = new QuaberiaObject(QuaberiaObjectType.StaticValue);
                }
                reader.ReadEndElement();
                return;
            }
            else
            {
                try
                {
                    _value = new QuaberiaObject(reader.GetAttribute("Value"));
                }
                catch
                {
                    _value = new QuaberiaObject(QuaberiaObjectType.StaticValue);
                }
            }
            reader.Read();
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("Key", Key);
            writer.WriteAttributeString("Encrypt", _encrypt.ToString());
            writer.WriteAttributeString("Encrypted", _encrypted.ToString());
            XmlSerializer x = new XmlSerializer(typeof (QuaberiaObject));
            x.Serialize(writer,_value);
        }
    }
}

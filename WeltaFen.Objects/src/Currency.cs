/*
 * Holds one currency's settings as plain properties, each reading and writing its private field
 * directly with no checks or conversion. It is marked Serializable, so instances can be serialized
 * along with whatever BaseObject carries.
 */
using System;

namespace WeltaFen.Objects
{
    [Serializable()]
    public class Currency : BaseObject
    {
        #region Variables

        /// <summary>
        /// Nullable, so an unset number stays null rather than zero. CurrencyCollection's lookups
        /// pair this field with Code, and FindCodeByNumber never matches a currency whose number is
        /// null.
        /// </summary>
        private int? _number;
        private string _code;

        private bool? _emuMember;
        /// <summary>
        /// Stored as a double with no rounding, so rates are binary floating-point values, unlike
        /// the decimal prices used in ProductSupplier.
        /// </summary>
        private double? _exchangeRate;
        private bool? _locked;
        private bool? _baseCurrency;
        private string _majorUnit;
        private string _minorUnit;
        private string _name;
        private string _symbol;

        #endregion

        #region Properties

        public int? Number
        {
            get { return _number; }
            set { _number = value; }
        }

        public string Code
        {
            get { return _code; }
            set { _code = value; }
        }

        public bool? EmuMember
        {
            get { return _emuMember; }
            set { _emuMember = value; }
        }

        public double? ExchangeRate
        {
            get { return _exchangeRate; }
            set { _exchangeRate = value; }
        }

        public bool? Locked
        {
            get { return _locked; }
            set { _locked = value; }
        }

        public bool? BaseCurrency
        {
            get { return _baseCurrency; }
            set { _baseCurrency = value; }
        }

        public string MajorUnit
        {
            get { return _majorUnit; }
            set { _majorUnit = value; }
        }

        public string MinorUnit
        {
            get { return _minorUnit; }
            set { _minorUnit = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Symbol
        {
            get { return _symbol; }
            set { _symbol = value; }
        }

        #endregion
    }
}

/*
 * Fixed values for the Sage 50 company data file name and the lengths of reference fields.
 */
using System;
using WeltaFen.Sage50.Helpers;
using System.Data.Odbc;
using Quaberia.Core.Extensions;
using Quaberia.Sage.Sage50;

namespace WeltaFen.Sage50
{
    public class Global
    {
        public static String CompanyDataFile
        {
            get
            {
                return "setup.dta";
            }
        }


        /// <summary>
        /// Length limit used for account references.
        /// </summary>
        public static int AccountReferenceLength
        {
            get
            {
                return 8;
            }
        }

        public static int ProjectReferenceLength
        {
            get
            {
                return 12;
            }
        }
    }
}

/*
 * Mirrors the library's TransactionCode as a settable model, copying Module and Code in from a
 * library instance and building a new library instance back out.
 */
using System;

namespace Quaberia.ERP.SageEvolutionV7.Model
{
    public class TransactionCode
    {
        public Nullable<Pastel.Evolution.Module> Module { get; set; }

        public String Code { get; set; }

        public TransactionCode()
        {
        }

        public TransactionCode(Pastel.Evolution.TransactionCode transactionCode)
        {
            this.Module = transactionCode.Module;
            this.Code = transactionCode.Code;
        }

        public Pastel.Evolution.TransactionCode ToSageTransactionCode()
        {
            // Module is required here, while Code is passed through even when null.
            if (this.Module.HasValue)
            {
                return new Pastel.Evolution.TransactionCode(this.Module.Value, this.Code);
            }

            throw new Exception("A value must be provided for Module");
        }
    }
}

/*
 * Defines a time entry and the shape of a time-entry search hit as plain property bags. The two
 * use different names for similarly named data, such as DateStart, TimeStart, TimeEnd and
 * ActualHours against StartDate, StartTime, EndTime and HoursActual, so mapping between them must
 * be written by name. Several members also differ in nullability or type between the two classes.
 */
using System;

namespace DorteRen
{
    public class TimeEntry
    {
        public Int32           Id {get;set;}
        public String      Notes {get;set;}
        /// <summary>
        /// DateStart is non-nullable and defaults to DateTime.MinValue, while the start and end
        /// times are nullable.
        /// </summary>
        public DateTime        DateStart {get;set;}
        public DateTime?        TimeStart {get;set;}
        public DateTime?        TimeEnd { get; set; }
        public Decimal?        ActualHours { get; set; }
        public String      MemberIdentifier {get;set;}
        public String      WorkType {get;set;}
        public String      WorkRole {get;set;}
        public String      InternalNotes { get; set;}
        public String      ResponseMessage {get;set;}
        /// <summary>
        /// LastUpdatedUTC and LastUpdated are strings here, whereas TimeEntryFindResult types
        /// LastUpdated as DateTime?, so moving the value across needs parsing.
        /// </summary>
        public String      LastUpdatedUTC {get;set;}
        public String      LastUpdated { get; set; }
        public String      UpdatedBy {get;set;}
        public Decimal              HoursBilled {get;set;}
        public Decimal              HoursDeduct {get;set;}
        public Int32?           AgreementId {get;set;}
        public Int32?           ActivityId {get;set;}
        public String      ChargeCode {get;set;}
        public Boolean?          Overnight {get;set;}
        /// <summary>
        /// TicketId is a non-nullable Int32 here and defaults to 0, but it is Int32? in the search
        /// result, so a null result id must be handled before assignment; HoursBilled and
        /// HoursDeduct differ the same way.
        /// </summary>
        public Int32            TicketId {get;set;}
        public Boolean?          AddNotesToDetailDescription {get;set;}
        public Boolean?          AddNotesToInternalAnalysis {get;set;}
        public Boolean?          AddNotesToResolution {get;set;}
    }

    public class TimeEntryFindResult
    {
        public Int32            Id {get;set;}

        public String        MemberName {get;set;}

        public String          MemberIdentifier {get;set;}

        public DateTime?        StartDate {get;set;}
        public DateTime?        StartTime {get;set;}
        public DateTime?        EndTime {get;set;}
        public Decimal?          HoursActual {get;set;}
        public Decimal?          HoursInvoiced {get;set;}
        public Decimal?          HourlyRate {get;set;}

        public String        Notes {get;set;}
        public String        InternalNotes { get; set;}

        public Int32?           TicketId {get;set;}
        public String        WorkRole {get;set;}
        public String        WorkType {get;set;}
        public String        BillableOption {get;set;}
        public String        InvoiceNumber {get;set;}
        public Decimal?          HoursBilled {get;set;}
        public Decimal?          HoursDeduct {get;set;}
        public Int32?           AgreementId {get;set;}
        public String          UpdatedBy { get; set; }
        public DateTime?        LastUpdated { get; set; }


    }
}

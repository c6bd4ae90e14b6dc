// Stands in for the DHL Express API (MyDHL API) of one customer at https://express.api.dhl.com/mydhlapi/
// (and its test environment under /mydhlapi/test/), for the calls the DHL Express connector makes:
// creating shipments and tracking them. A shipment is checked (planned shipping time, product, the
// customer's shipper account, the shipper's and receiver's address and contact, packages) and
// refused with the problems found; a booked one gets a waybill number, a number for each piece and a
// PDF label with a page for each piece, sent base64 in the answer as the API does. It keeps the
// shipments and their labels, and tracks from them (with the scans added by AddEvent); numbers it
// does not hold are answered 404, each named. A wrong user name or password (Basic authentication)
// is answered 401.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using ApiStandIn;
using Newtonsoft.Json.Linq;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace DhlExpressApi
{
    public class DhlExpressStandIn : StandInServer
    {
        public const string Host = "express.api.dhl.com";

        private long _lastWaybill = 4100000000;

        public string Username { get; }
        public string Password { get; }

        /// <summary>The customer's shipper account number, the one account shipments are booked under.</summary>
        public string AccountNumber { get; }

        public DhlExpressStandIn(string username, string password, string accountNumber)
        {
            Username = username;
            Password = password;
            AccountNumber = accountNumber;

            foreach (var root in new[] { "/mydhlapi", "/mydhlapi/test" })
            {
                Route("POST", root + "/shipments", CreateShipment);
                Route("GET", root + "/tracking", Track);
            }
            Start(Host);
        }

        #region Seeding

        /// <summary>Empties the account and forgets the requests.</summary>
        public void Reset()
        {
            Store.Clear();
            lock (Requests) Requests.Clear();
        }

        /// <summary>Books a shipment as the customer's other channels would; its waybill number is in shipmentTrackingNumber.</summary>
        public JObject AddShipment(JObject shipment)
        {
            var problems = Check(shipment, false);
            if (problems.Count > 0) throw new ArgumentException(string.Join("; ", problems));
            return Keep(shipment);
        }

        /// <summary>A scan of the shipment on its way, as the courier records it.</summary>
        public void AddEvent(string waybill, string typeCode, string description, string serviceArea, DateTime time)
        {
            var shipment = Store["shipments"].First(s => (string)s["shipmentTrackingNumber"] == waybill);
            ((JArray)shipment["events"]).Add(new JObject
            {
                ["date"] = time.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
                ["time"] = time.ToString("HH:mm:ss", CultureInfo.InvariantCulture),
                ["typeCode"] = typeCode,
                ["description"] = description,
                ["serviceArea"] = new JArray(new JObject { ["code"] = serviceArea })
            });
        }

        #endregion

        protected override StandInResponse Authenticate(StandInRequest request)
        {
            var header = request.Headers["Authorization"] ?? "";
            string credentials = null;
            try { credentials = header.StartsWith("Basic ") ? Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6))) : null; } catch (FormatException) { }
            return credentials == Username + ":" + Password ? null : Problem(request, 401, "Unauthorized", "Invalid Credentials");
        }

        private StandInResponse CreateShipment(StandInRequest request)
        {
            var shipment = request.Json() as JObject;
            var problems = shipment == null ? new List<string> { "The request body must be a shipment" } : Check(shipment, request.Query["strictValidation"] == "true");
            if (problems.Count > 0)
            {
                return Problem(request, 400, "Bad Request", "The shipment could not be created", problems);
            }
            var booked = Keep(shipment);
            var label = Store["labels"].First(l => (string)l["shipmentTrackingNumber"] == (string)booked["shipmentTrackingNumber"]);
            return StandInResponse.Json(new JObject
            {
                ["shipmentTrackingNumber"] = booked["shipmentTrackingNumber"],
                ["packages"] = new JArray(booked["pieces"].Select(p => new JObject { ["referenceNumber"] = p["number"], ["trackingNumber"] = p["trackingNumber"] })),
                ["documents"] = new JArray(new JObject { ["imageFormat"] = "PDF", ["content"] = label["content"], ["typeCode"] = "label" })
            });
        }

        /// <summary>What stops the shipment being booked; with strict validation, the addresses also need their postal codes.</summary>
        private List<string> Check(JObject shipment, bool strict)
        {
            var problems = new List<string>();
            if (!Regex.IsMatch((string)shipment["plannedShippingDateAndTime"] ?? "", @"^\d{4}-\d{2}-\d{2}T\d{2}:\d{2}:\d{2} ?GMT[+-]\d{2}:\d{2}$"))
            {
                problems.Add("plannedShippingDateAndTime must be given as yyyy-MM-ddTHH:mm:ss GMT+hh:mm");
            }
            if (string.IsNullOrEmpty((string)shipment["productCode"])) problems.Add("productCode is required");
            var shipper = (shipment["accounts"] as JArray)?.FirstOrDefault(a => (string)a["typeCode"] == "shipper");
            if (shipper == null) problems.Add("A shipper account is required");
            else if ((string)shipper["number"] != AccountNumber) problems.Add($"The shipper account {shipper["number"]} is not valid for this customer");
            foreach (var party in new[] { "shipperDetails", "receiverDetails" })
            {
                var details = shipment["customerDetails"]?[party];
                if (details == null)
                {
                    problems.Add($"customerDetails.{party} is required");
                    continue;
                }
                foreach (var field in new[] { "postalAddress.addressLine1", "postalAddress.cityName", "postalAddress.countryCode", "contactInformation.fullName", "contactInformation.phone" }.Concat(strict ? new[] { "postalAddress.postalCode" } : new string[0]))
                {
                    if (string.IsNullOrEmpty((string)details.SelectToken(field))) problems.Add($"customerDetails.{party}.{field} is required");
                }
                var country = (string)details.SelectToken("postalAddress.countryCode");
                if (!string.IsNullOrEmpty(country) && Region(country) == null) problems.Add($"customerDetails.{party}.postalAddress.countryCode '{country}' is not a country code");
            }
            var packages = shipment["content"]?["packages"] as JArray;
            if (packages == null || packages.Count == 0) problems.Add("content.packages must hold at least one package");
            else if (packages.Any(p => ((double?)p["weight"] ?? 0) <= 0)) problems.Add("Every package needs a weight above zero");
            return problems;
        }

        /// <summary>Keeps a shipment that passed the checks: a waybill number, its pieces numbered, and its label.</summary>
        private JObject Keep(JObject shipment)
        {
            var booked = (JObject)shipment.DeepClone();
            var waybill = System.Threading.Interlocked.Increment(ref _lastWaybill).ToString(CultureInfo.InvariantCulture);
            booked["shipmentTrackingNumber"] = waybill;
            booked["shipmentTimestamp"] = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
            booked["pieces"] = new JArray(shipment["content"]["packages"].Select((p, i) => new JObject
            {
                ["number"] = i + 1, ["trackingNumber"] = $"JD01{waybill}{i + 1:D4}", ["weight"] = p["weight"], ["dimensions"] = p["dimensions"]
            }));
            booked["events"] = new JArray();
            Store["shipments"].Add(booked);
            Store["labels"].Add(new JObject { ["shipmentTrackingNumber"] = waybill, ["content"] = Convert.ToBase64String(Label(booked)) });
            return booked;
        }

        /// <summary>The label: a 4x6 inch page for each piece, with the waybill, the piece, both addresses and the weight.</summary>
        private static byte[] Label(JObject booked)
        {
            if (GlobalFontSettings.FontResolver == null)
            {
                GlobalFontSettings.FontResolver = new LabelFontResolver();
            }
            var options = new XPdfFontOptions(PdfFontEncoding.WinAnsi);
            var text = new XFont("Arial", 10, XFontStyleEx.Regular, options);
            var bold = new XFont("Arial", 14, XFontStyleEx.Bold, options);
            var units = (string)booked["content"]["unitOfMeasurement"] == "imperial" ? "lb" : "kg";
            var pieces = (JArray)booked["pieces"];
            using (var document = new PdfDocument())
            {
                foreach (var piece in pieces)
                {
                    var page = document.AddPage();
                    page.Width = XUnit.FromPoint(288);
                    page.Height = XUnit.FromPoint(432);
                    using (var graphics = XGraphics.FromPdfPage(page))
                    {
                        var lines = new List<Tuple<XFont, string>>
                        {
                            Tuple.Create(bold, $"Product {booked["productCode"]}"),
                            Tuple.Create(text, "From: " + Party(booked["customerDetails"]["shipperDetails"]).First())
                        };
                        lines.Add(Tuple.Create(bold, "To:"));
                        lines.AddRange(Party(booked["customerDetails"]["receiverDetails"]).Select(l => Tuple.Create(text, l)));
                        lines.Add(Tuple.Create(bold, $"Waybill {booked["shipmentTrackingNumber"]}"));
                        lines.Add(Tuple.Create(text, $"Piece {piece["number"]} of {pieces.Count}: {piece["trackingNumber"]}"));
                        lines.Add(Tuple.Create(text, $"Weight {piece["weight"]} {units}"));
                        var y = 30.0;
                        foreach (var line in lines)
                        {
                            graphics.DrawString(line.Item2, line.Item1, XBrushes.Black, 20, y);
                            y += line.Item1.Size + 8;
                        }
                    }
                }
                using (var stream = new MemoryStream())
                {
                    document.Save(stream, false);
                    return stream.ToArray();
                }
            }
        }

        /// <summary>A party's name (company and contact) and address lines, as a label prints them.</summary>
        private static IEnumerable<string> Party(JToken details)
        {
            var contact = details["contactInformation"];
            var address = details["postalAddress"];
            yield return string.Join(", ", new[] { (string)contact["companyName"], (string)contact["fullName"] }.Where(s => !string.IsNullOrEmpty(s)));
            foreach (var line in new[] { "addressLine1", "addressLine2", "addressLine3" }.Select(f => (string)address[f]).Where(s => !string.IsNullOrEmpty(s)))
            {
                yield return line;
            }
            yield return $"{address["postalCode"]} {address["cityName"]}".Trim();
            yield return (string)address["countryCode"];
        }

        private StandInResponse Track(StandInRequest request)
        {
            var numbers = request.Query.GetValues("shipmentTrackingNumber") ?? new string[0];
            var shipments = numbers.Select(n => Store["shipments"].FirstOrDefault(s => (string)s["shipmentTrackingNumber"] == n)).ToList();
            var missing = numbers.Where((n, i) => shipments[i] == null).ToList();
            if (numbers.Length == 0 || missing.Count > 0)
            {
                return Problem(request, 404, "Not Found", "No shipments found", missing.Select(n => $"No Shipments Found for shipmentTrackingNumber {n}").ToList());
            }
            return StandInResponse.Json(new JObject { ["shipments"] = new JArray(shipments.Select(Tracked)) });
        }

        /// <summary>A shipment as tracking answers it: the parties' names and places, its pieces and its scans.</summary>
        private static JObject Tracked(JObject shipment)
        {
            JObject Party(JToken details) => new JObject
            {
                ["name"] = details["contactInformation"]["companyName"] ?? details["contactInformation"]["fullName"],
                ["postalAddress"] = new JObject
                {
                    ["cityName"] = details["postalAddress"]["cityName"], ["postalCode"] = details["postalAddress"]["postalCode"], ["countryCode"] = details["postalAddress"]["countryCode"]
                }
            };
            var events = (JArray)shipment["events"];
            return new JObject
            {
                ["shipmentTrackingNumber"] = shipment["shipmentTrackingNumber"],
                ["status"] = events.LastOrDefault()?["typeCode"],
                ["shipmentTimestamp"] = shipment["shipmentTimestamp"],
                ["productCode"] = shipment["productCode"],
                ["description"] = shipment["content"]["description"],
                ["shipperDetails"] = Party(shipment["customerDetails"]["shipperDetails"]),
                ["receiverDetails"] = Party(shipment["customerDetails"]["receiverDetails"]),
                ["totalWeight"] = shipment["pieces"].Sum(p => (decimal)p["weight"]),
                ["unitOfMeasurements"] = shipment["content"]["unitOfMeasurement"],
                ["shipperReferences"] = shipment["customerReferences"] ?? new JArray(),
                ["events"] = events,
                ["numberOfPieces"] = shipment["pieces"].Count(),
                ["pieces"] = new JArray(shipment["pieces"].Select(p => new JObject
                {
                    ["number"] = p["number"], ["shipmentTrackingNumber"] = shipment["shipmentTrackingNumber"], ["trackingNumber"] = p["trackingNumber"], ["weight"] = p["weight"]
                }))
            };
        }

        private static StandInResponse Problem(StandInRequest request, int status, string title, string detail, List<string> additionalDetails = null)
        {
            var body = new JObject { ["instance"] = request.Path, ["title"] = title, ["detail"] = detail, ["status"] = status.ToString(CultureInfo.InvariantCulture) };
            if (additionalDetails?.Count > 0) body["additionalDetails"] = new JArray(additionalDetails);
            return StandInResponse.Json(body, status);
        }

        private static RegionInfo Region(string iso2)
        {
            try { return iso2.Length == 2 ? new RegionInfo(iso2) : null; } catch (ArgumentException) { return null; }
        }

        /// <summary>Gives PDFsharp the machine's font files for the labels (DejaVu Sans on Linux, Arial on Windows), whatever family is asked for.</summary>
        private class LabelFontResolver : IFontResolver
        {
            public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic) => new FontResolverInfo(isBold ? "Bold" : "Regular");

            public byte[] GetFont(string faceName)
            {
                var names = faceName == "Bold" ? new[] { "DejaVuSans-Bold.ttf", "arialbd.ttf" } : new[] { "DejaVuSans.ttf", "arial.ttf" };
                var folders = new[] { Environment.GetFolderPath(Environment.SpecialFolder.Fonts), "/usr/share/fonts" }.Where(Directory.Exists);
                return File.ReadAllBytes(folders.SelectMany(f => names.SelectMany(n => Directory.GetFiles(f, n, SearchOption.AllDirectories))).First());
            }
        }
    }
}

// Stands in for no library: the objects and fields of the Salesforce stand-in's organisation, as
// its describe calls tell them and as its writes check them. Each object has a key prefix for its
// ids and fields given in a short form, e.g. "Name!:string", "AccountId:reference:Account",
// "StageName!:picklist:Prospecting,Closed Won", "IsWon:boolean:ro", "Ext__c:string:ext"
// (! required, ro read only, cre set on create only, ext external id, def defaulted on create).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace SalesforceApi
{
    public class FieldSpec
    {
        public string Name;
        public string Type;
        public bool Required;
        public bool ReadOnly;
        public bool ExternalId;
        public bool Defaulted;
        public bool CreateOnly;
        public string[] ReferenceTo = new string[0];
        public string[] Picklist = new string[0];
        public int Length = 255;

        public string RelationshipName => Type == "reference" ? (Name.EndsWith("Id") ? Name.Substring(0, Name.Length - 2) : Name.EndsWith("__c") ? Name.Substring(0, Name.Length - 1) + "r" : null) : null;

        public string SoapType
        {
            get
            {
                switch (Type)
                {
                    case "id":
                    case "reference": return "tns:ID";
                    case "boolean": return "xsd:boolean";
                    case "int": return "xsd:int";
                    case "double":
                    case "currency":
                    case "percent": return "xsd:double";
                    case "date": return "xsd:date";
                    case "datetime": return "xsd:dateTime";
                    default: return "xsd:string";
                }
            }
        }

        /// <summary>Reads the short form: name[!]:type[:options][:flags].</summary>
        public static FieldSpec Parse(string spec)
        {
            var part = spec.Split(':');
            var field = new FieldSpec { Name = part[0].TrimEnd('!'), Required = part[0].EndsWith("!"), Type = part[1] };
            foreach (var option in part.Skip(2))
            {
                switch (option)
                {
                    case "ro": field.ReadOnly = true; break;
                    case "ext": field.ExternalId = true; break;
                    case "def": field.Defaulted = true; break;
                    case "cre": field.CreateOnly = true; break;
                    default:
                        if (field.Type == "reference") field.ReferenceTo = option.Split(',');
                        else if (field.Type == "picklist") field.Picklist = option.Split(',');
                        else if (int.TryParse(option, out var length)) field.Length = length;
                        break;
                }
            }
            return field;
        }
    }

    public class ObjectSpec
    {
        public string Name;
        public string Label;
        public string KeyPrefix;
        public List<FieldSpec> Fields = new List<FieldSpec>();

        public FieldSpec Field(string name) => Fields.FirstOrDefault(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase));
    }

    public class Schema
    {
        /// <summary>The fields every object has, set by the organisation only.</summary>
        private static readonly string[] SystemFields = { "Id:id:ro", "IsDeleted:boolean:ro", "CreatedDate:datetime:ro", "LastModifiedDate:datetime:ro", "SystemModstamp:datetime:ro" };

        /// <summary>A new organisation's objects (prefix:name:fields).</summary>
        private static readonly string[][] Standard =
        {
            new[] { "00D", "Organization", "Name:string:ro", "IsSandbox:boolean:ro" },
            new[] { "001", "Account", "Name!:string", "AccountNumber:string:40", "Type:picklist:Prospect,Customer - Direct,Customer - Channel,Partner,Other", "Industry:picklist:Agriculture,Banking,Retail,Technology,Other", "AnnualRevenue:currency", "NumberOfEmployees:int", "Phone:phone:40", "Website:url", "BillingCity:string:40", "ParentId:reference:Account", "OwnerId:reference:User:def" },
            new[] { "003", "Contact", "LastName!:string:80", "FirstName:string:40", "Email:email:80", "Phone:phone:40", "Title:string:128", "AccountId:reference:Account", "OwnerId:reference:User:def" },
            new[] { "00Q", "Lead", "LastName!:string:80", "FirstName:string:40", "Company!:string", "Email:email:80", "Status:picklist:Open - Not Contacted,Working - Contacted,Closed - Converted,Closed - Not Converted:def", "LeadSource:picklist:Web,Phone Inquiry,Partner Referral,Other", "IsConverted:boolean:ro", "ConvertedDate:date:ro", "OwnerId:reference:User:def" },
            new[] { "006", "Opportunity", "Name!:string:120", "StageName!:picklist:Prospecting,Qualification,Proposal/Price Quote,Negotiation/Review,Closed Won,Closed Lost", "CloseDate!:date", "Amount:currency", "Probability:percent", "AccountId:reference:Account", "IsWon:boolean:ro", "IsClosed:boolean:ro", "OwnerId:reference:User:def" },
            new[] { "0Q0", "Quote", "Name!:string", "OpportunityId!:reference:Opportunity", "Status:picklist:Draft,Needs Review,In Review,Approved,Rejected,Presented,Accepted,Denied:def", "ExpirationDate:date", "GrandTotal:currency:ro", "TotalPrice:currency:ro" },
            new[] { "005", "User", "Username:string:ro", "LastName:string:ro", "Email:email:ro" },
            new[] { "01t", "Product2", "Name!:string", "ProductCode:string", "Description:textarea:4000", "Family:picklist:None,Hardware,Software", "IsActive:boolean:def" },
            new[] { "01s", "Pricebook2", "Name!:string", "IsActive:boolean:def", "IsStandard:boolean:ro", "Description:string" },
            new[] { "01u", "PricebookEntry", "Pricebook2Id!:reference:Pricebook2:cre", "Product2Id!:reference:Product2:cre", "UnitPrice!:currency", "UseStandardPrice:boolean:def", "IsActive:boolean:def", "ProductCode:string:ro", "Name:string:ro", "CurrencyIsoCode:picklist:GBP,EUR,USD:def" },
            new[] { "02c", "CurrencyType", "IsoCode!:string:3", "IsCorporate:boolean:def", "ConversionRate:double", "IsActive:boolean:def" },
            new[] { "069", "ContentDocument", "Title:string:ro", "LatestPublishedVersionId:reference:ContentVersion:ro", "FileExtension:string:ro" },
            new[] { "068", "ContentVersion", "Title:string", "PathOnClient!:string:500:cre", "VersionData:base64:cre", "ContentUrl:url", "Description:textarea", "IsMajorVersion:boolean:def", "PublishStatus:picklist:U,P,R:def", "ReasonForChange:string", "TagCsv:textarea", "ContentDocumentId:reference:ContentDocument:def", "FirstPublishLocationId:reference:Account,Contact,Opportunity,Lead:def" },
            new[] { "06A", "ContentDocumentLink", "ContentDocumentId!:reference:ContentDocument:cre", "LinkedEntityId!:reference:Account,Contact,Opportunity,Lead,User:cre", "ShareType:picklist:V,C,I:def", "Visibility:picklist:AllUsers,InternalUsers,SharedUsers:def" }
        };

        private readonly List<ObjectSpec> _objects = new List<ObjectSpec>();

        public IEnumerable<ObjectSpec> Objects => _objects;

        public Schema()
        {
            foreach (var spec in Standard)
            {
                Define(spec[1], spec[0], spec.Skip(2).ToArray());
            }
        }

        /// <summary>Adds an object (a custom one, e.g. Invoice__c) or fields to an existing one.</summary>
        public ObjectSpec Define(string name, string keyPrefix, params string[] fields)
        {
            var spec = Find(name);
            if (spec == null)
            {
                spec = new ObjectSpec { Name = name, Label = name.Replace("__c", "").Replace('_', ' '), KeyPrefix = keyPrefix ?? "a0" + (char)('A' + _objects.Count % 26) };
                spec.Fields.AddRange(SystemFields.Select(FieldSpec.Parse));
                if (name.EndsWith("__c")) spec.Fields.Add(FieldSpec.Parse("Name:string:80"));
                _objects.Add(spec);
            }
            foreach (var field in fields.Select(FieldSpec.Parse))
            {
                spec.Fields.RemoveAll(f => f.Name == field.Name);
                spec.Fields.Add(field);
            }
            return spec;
        }

        public ObjectSpec Find(string name) => _objects.FirstOrDefault(o => string.Equals(o.Name, name, StringComparison.OrdinalIgnoreCase));

        public ObjectSpec ForId(string id) => id != null && id.Length >= 3 ? _objects.FirstOrDefault(o => id.StartsWith(o.KeyPrefix)) : null;

        /// <summary>The describe of an object, as the REST API gives it.</summary>
        public JObject Describe(ObjectSpec spec)
        {
            return new JObject
            {
                ["name"] = spec.Name,
                ["label"] = spec.Label,
                ["keyPrefix"] = spec.KeyPrefix,
                ["custom"] = spec.Name.EndsWith("__c"),
                ["createable"] = true,
                ["updateable"] = true,
                ["fields"] = new JArray(spec.Fields.Select(f => new JObject
                {
                    ["name"] = f.Name,
                    ["label"] = f.Name,
                    ["type"] = f.Type,
                    ["soapType"] = f.SoapType,
                    ["length"] = f.Type == "string" || f.Type == "textarea" || f.Type == "email" || f.Type == "phone" || f.Type == "url" || f.Type == "picklist" ? f.Length : 0,
                    ["createable"] = !f.ReadOnly,
                    ["updateable"] = !f.ReadOnly && !f.CreateOnly,
                    ["nillable"] = !f.Required && f.Type != "boolean" && f.Type != "id",
                    ["defaultedOnCreate"] = f.Defaulted || f.Type == "boolean" || f.ReadOnly,
                    ["autoNumber"] = false,
                    ["deprecatedAndHidden"] = false,
                    ["externalId"] = f.ExternalId,
                    ["idLookup"] = f.ExternalId || f.Type == "id",
                    ["relationshipName"] = f.RelationshipName,
                    ["referenceTo"] = new JArray(f.ReferenceTo),
                    ["picklistValues"] = new JArray(f.Picklist.Select(p => new JObject { ["active"] = true, ["label"] = p, ["value"] = p }))
                })),
                ["childRelationships"] = new JArray(_objects.SelectMany(o => o.Fields.Where(f => f.ReferenceTo.Contains(spec.Name)).Select(f => new JObject
                {
                    ["childSObject"] = o.Name,
                    ["field"] = f.Name,
                    ["relationshipName"] = o.Name.EndsWith("__c") ? o.Name.Substring(0, o.Name.Length - 1) + "r" : o.Name + "s"
                })))
            };
        }
    }
}

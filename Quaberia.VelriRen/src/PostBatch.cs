/*
 * Marks a batch as updated on the server. It reads GL entry ids from an XML file, then sends
 * method UpdateBatch with the batch id stored under Consts.BATCH_ID and those ids as a comma
 * separated list. The id list is refilled from the file on each GetParamList call. Because
 * VelriRenQuery.RunInternal calls Validation before GetParamList, the batch id check runs before
 * the file is read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Xml;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.VelriRen
{
	[Serializable]
	public class PostBatch : VelriRenQuery
	{
		/// <summary>
		/// The list is cleared before the input file is read, so each run sends only that file's ids.
		/// </summary>
		private List<string> _glEntryRecIdList = new List<string>();

		#region Parameters
		/// <summary>
		/// Returns this so calls can be chained; ids added this way before a run are dropped,
		/// because readXMLFile clears the list first.
		/// </summary>
		public PostBatch AddIdToUpdate(string id) { _glEntryRecIdList.Add(id); return this; }
		[Category("Velriren Settings")]
		[DisplayName("Input File")]
		[Description("The file to read the posted Invoice data from.")]
		public QuaberiaObject InputFile { get; set; }
		#endregion

		#region Constructor
		[Category("VelriRen PostBatch Settings")]
		[Description("The updating process assigns the batch id to each of the GL entries that were exported. This will indicate that they have been batched and they will no longer appear in the unposted invoices/ expenses lists. The user must have Edit Level security access to update a batch.")]
		public PostBatch()
		{
			this.Name = "Post Batch";
			this.Method = "UpdateBatch";
			this.InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
		} 
		#endregion

		#region Overrides
		public override string GetParamList()
		{
			readXMLFile();
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			builder.Append("&paramList=GLBatchID_");
			// Returns the id that GetBatch.GetParamList stored in the same parent's variables.
			builder.Append(Parent.Variables.Search(Quaberia.VelriRen.Consts.BATCH_ID));
			// With ids 11 and 12 the result is "&paramList=GLBatchID_<id>|GLEntryRecIDList_11,12";
			// with no ids the list part is left out.
			if (_glEntryRecIdList.Count > 0)
			{
				builder.Append("|GLEntryRecIDList_");
				foreach (string id in _glEntryRecIdList)
				{
					builder.Append(id).Append(",");
				}
				// Removes the comma after the last id.
				builder.Remove(builder.Length - 1, 1);
			}
			return builder.ToString();
		}

		public override string Validation()
		{
			string validations = String.Empty;
			System.Text.StringBuilder flags = new System.Text.StringBuilder();

			if (String.IsNullOrEmpty(this.Parent.Variables.Search(Quaberia.VelriRen.Consts.BATCH_ID))) { flags.Append("BatchID is a required field" + Environment.NewLine); }

			validations = flags.ToString();
			validations = (validations.Length > 0) ? validations.Remove(validations.Length - 1, 1) : validations;

			return validations;
		}
		#endregion

		private void readXMLFile()
		{
			XmlDocument xmldoc = new XmlDocument();

			// InputFile is cast to a path; Load throws if the file is missing or is not
			// well-formed XML.
			xmldoc.Load((string)this.InputFile);

			XmlNode root = xmldoc.DocumentElement;

			_glEntryRecIdList.Clear();

			//Get Transactions within the invoice
			foreach (XmlNode Id in root.SelectNodes("//Transaction/Id"))
			{
				// "//" matches Id elements anywhere in the document, and the text of each one's
				// last child is taken. Transaction ids come before invoice ids, and duplicates are
				// kept.
				AddIdToUpdate(Id.LastChild.InnerText);
			}

			foreach (XmlNode Id in root.SelectNodes("//Invoice/Id"))
			{
				AddIdToUpdate(Id.LastChild.InnerText);
			}
		}
	}
}

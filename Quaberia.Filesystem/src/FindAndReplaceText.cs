/*
 * Runs a workflow task that rewrites a text file line by line, replacing matches. The type of Find
 * picks the mode: a list runs literal replacements, anything else is read as one regular
 * expression. RunInternal first picks a destination, which is a new temp file when overwriting and
 * OutputFile otherwise. It then streams the input into that destination through ReplaceText or
 * ReplaceRegex. When overwriting, it deletes the input and moves the temp file into its place. Any
 * exception marks the run as failed and returns an empty file object.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text.RegularExpressions;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.PropertyValidators;

#endregion

namespace Quaberia.Filesystem
{
    [Serializable]
    [SystemAttribute("Files", "File")]
    [Task("Find And Replace Text", "Workflow")]
    [HelpLink("file/find-and-replace-text.html")]
    public class FindAndReplaceText : Core.Task
    {
        #region Constructors

        /// <summary>
        /// OverwriteInputFile starts as true, so OutputFile is ignored until a user turns
        /// overwriting off.
        /// </summary>
        public FindAndReplaceText()
        {
            Name = "Find And Replace Text";

            //set default properties
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            OverwriteInputFile = true;
            Find = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            Replace = new QuaberiaObject(QuaberiaObjectType.StaticValue);
        }

        #endregion

        #region Properties

        [CategoryAttribute("File Settings")]
        [DisplayName("Input File")]
        [DescriptionAttribute("The file you want to remove characters from.")]
        [RequiredFieldValidatorAttribute()]
        [FileValidatorAttribute(FileType.Input)]
        public QuaberiaObject InputFile { get; set; }

        /// <summary>
        /// Only read when OverwriteInputFile is false. When overwriting, just its encryption
        /// setting is copied to the temp destination.
        /// </summary>
        [CategoryAttribute("File Settings")]
        [DisplayName("Output File")]
        [DescriptionAttribute("The file to output the result to, if not overwriting the input file.")]
        [FileValidatorAttribute(FileType.Output)]
        public QuaberiaObject OutputFile { get; set; }

        [CategoryAttribute("File Settings")]
        [DisplayName("Overwrite Input File")]
        [DescriptionAttribute("Set to true to overwrite the contents of the input file with the result.")]
        public bool OverwriteInputFile { get; set; }
        
        /// <summary>
        /// Its Type decides the mode in RunInternal. ListValue gives literal replacement of each
        /// string, and every other type is converted to a single regex pattern.
        /// </summary>
        [CategoryAttribute("Match Settings")]
        [DisplayName("Find")]
        [DescriptionAttribute("The list of strings to find in the file, or regular expression to match on")]
        [RequiredFieldValidatorAttribute()]
        public QuaberiaObject Find { get; set; }

        [CategoryAttribute("Match Settings")]
        [DisplayName("Replace")]
        [DescriptionAttribute("The string to replace all matches with")]
        public QuaberiaObject Replace { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// The counters are set with plain assignment, not incremented, so each run reports exactly
        /// one file in and either one out or one error.
        /// </summary>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            //init
            progress.Update(0);
            // Stays an empty FileValue if anything below throws, so callers get no path on
            // failure.
            QuaberiaObject taskReturn = new QuaberiaObject(QuaberiaObjectType.FileValue);

            try
            {
                //init the destination file
                QuaberiaObject destination;

                if (OverwriteInputFile)
                {
                    //if overwriting the input, create the temp destination file
                    destination = new QuaberiaObject()
                    {
                        Type = QuaberiaObjectType.FileValue,
                        Value = Path.GetTempFileName(),
                        UseEncryption = QuaberiaObjectHelper.GetUseEncryptionValue(OutputFile)
                    };
                }
                else
                {
                    //otherwise use the specified output file
                    destination = OutputFile;
                }

                //determine string replacement or regex replacement
                if (Find.Type == QuaberiaObjectType.ListValue)
                {
                    //replace text
                    ReplaceText(InputFile, destination);
                }
                else
                {
                    //replace regex
                    ReplaceRegex(InputFile, destination);
                }

                //if overwriting, delete the source file and move the destination file over the source file
                if (OverwriteInputFile)
                {
                    // The path is read before the delete so the move still has a target. File.Move
                    // throws if the target exists, which is why the input is deleted first.
                    string sourceFile = InputFile.ToTaskReturnFile();

                    File.Delete(InputFile);
                    File.Move(destination, sourceFile);
                }

                //set result
                LastResult = ResultCode.Success;
                // The whole file is one unit of work: one in, one out.
                InCount = OutCount = 1;
                // Returns the original input path when overwriting, because the temp file now
                // lives there, and otherwise the chosen output file.
                taskReturn = (OverwriteInputFile ? InputFile : destination).ToTaskReturnFile();
            }
            catch (Exception ex)
            {
                log.Error(ex);
                LastResult = ResultCode.Fail;
                // Errors thrown by the helpers land here too, for example an empty string in the
                // Find list (string.Replace rejects it) or an invalid regex pattern.
                InCount = ErrorCount = 1;
            }

            //complete progress
            progress.Complete();
            return taskReturn;
        }

        /// <summary>
        /// Finds all text within the input file that matches the specified list of text.
        /// </summary>
        /// <param name="inputFile"></param>
        /// <param name="outputFile"></param>
        private void ReplaceText(QuaberiaObject inputFile, QuaberiaObject outputFile)
        {
            //var init
            List<string> find = (List<string>)Find;
            // Each line is read and then sent through every find string in list order, so later
            // strings see earlier results. With find ["a","ab"], replace "x" and line "ab", the
            // result is "xb", and "ab" no longer matches. Matches can't span lines. WriteLine ends
            // every output line, the last one included, with the platform newline.
            string line;
            // Resolved once before the loop and reused for every line and every find string.
            string replace = QuaberiaObjectHelper.GetObjectValue(Replace, true, true);

            //open the input and output files
            using (Stream inputStream = inputFile.OpenRead("Input File"))
            using (StreamReader inputReader = new StreamReader(inputStream, RunTime.DefaultEncoding))
            using (Stream outputStream = outputFile.OpenWrite("Output File"))
            using (StreamWriter outputWriter = new StreamWriter(outputStream, RunTime.DefaultEncoding))
            {
                //loop input lines
                while (!inputReader.EndOfStream)
                {
                    //get line
                    line = inputReader.ReadLine();

                    //loop finders
                    foreach (string match in find)
                    {
                        //direct replace
                        line = line.Replace(match, replace);
                    }

                    //write line to output
                    outputWriter.WriteLine(line);
                }
            }
        }

        /// <summary>
        /// Finds matches with the specified regular expression within the input file.
        /// </summary>
        /// <param name="inputFile"></param>
        /// <param name="outputFile"></param>
        private void ReplaceRegex(QuaberiaObject inputFile, QuaberiaObject outputFile)
        {
            //var init
            Regex find = new Regex(QuaberiaObjectHelper.GetObjectValue(Find, true, true));
            // The pattern is built once and applied to each line on its own, so it can never match
            // across a line break. Regex.Replace gives the replacement string substitution syntax
            // such as $1.
            string line;
            // Resolved once before the loop. Group references in it are expanded by Regex.Replace
            // for each match.
            string replace = QuaberiaObjectHelper.GetObjectValue(Replace, true, true);

            //open the input and output files
            using (Stream inputStream = inputFile.OpenRead("Input File"))
            using (StreamReader inputReader = new StreamReader(inputStream, RunTime.DefaultEncoding))
            using (Stream outputStream = outputFile.OpenWrite("Output File"))
            using (StreamWriter outputWriter = new StreamWriter(outputStream, RunTime.DefaultEncoding))
            {
                //loop input lines
                while (!inputReader.EndOfStream)
                {
                    //get line
                    line = inputReader.ReadLine();

                    //replace
                    line = find.Replace(line, replace);

                    //write line to output
                    outputWriter.WriteLine(line);
                }
            }
        }

        #endregion
    }
}

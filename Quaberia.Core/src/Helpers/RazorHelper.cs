/*
 * Turns the Razor text in Template into rendered output. It generates C# from the template with
 * TemplateBase as the base class and compiles it with CodeDom. It then instantiates the first
 * compiled type, runs it against Context and returns what the instance wrote to its Response.
 * Compile, activation and execution failures return null with a description in ErrorMessage.
 * Namespaces, ReferencedAssemblies, CompileToMemory and TempAssemblyPath are read on every Render
 * call, so they must be set before it. InstantiateTemplateClass and InvokeTemplateInstance are
 * virtual steps that subclasses can replace.
 */
using Microsoft.CSharp;
using System;
using System.Collections;
using System.Collections.Generic;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.IO;
using System.Web.Razor;
using System.Reflection;
using System.Text;
using Quaberia.Core.Objects;

namespace Quaberia.Core.Helpers
{
    public class RazorHelper
    {
        /// <summary>
        /// Response.Write sets this to true when its escapeRazor argument is true.
        /// </summary>
        public bool EscapeRazor { get; set; }
        /// <summary>
        /// Becomes the template instance's Context just before Execute; Log also reads its four
        /// variable tables.
        /// </summary>
        public Context Context { get; set; }

        /// <summary>
        /// Each entry becomes a using import in the generated class; the constructor seeds six
        /// common namespaces.
        /// </summary>
        public List<string> Namespaces { get; set; }

        public string Template { get; set; }

        /// <summary>
        /// Set from the CodeDom tree on each Render and appended to ErrorMessage when compilation
        /// fails, so the failing source can be inspected.
        /// </summary>
        public string LastGeneratedCode { get; set; }

        /// <summary>
        /// File paths passed to the compiler; those that exist on disk are also loaded into the
        /// current process before compiling.
        /// </summary>
        public List<string> ReferencedAssemblies { get; set; }

        /// <summary>
        /// Only used when CompileToMemory is false, as the folder for the output dll; Path.Combine
        /// throws if it is null then.
        /// </summary>
        public string TempAssemblyPath { get; set; }

        /// <summary>
        /// Reset to null at the start of each Render.
        /// </summary>
        public string ErrorMessage { get; private set; }

        public bool CompileToMemory { get; set; }

        /// <summary>
        /// Keyed by the compiled assembly's full name; Render adds each new assembly and reads it
        /// straight back.
        /// </summary>
        protected Dictionary<string, Assembly> AssemblyCache { get; set; }

        /// <summary>
        /// Copied onto every template instance in InstantiateTemplateClass.
        /// </summary>
        public object HostContainer { get; set; }

        public RazorHelper()
        {
            Namespaces = new List<string>();
            Namespaces.Add("System");
            Namespaces.Add("System.Text");
            Namespaces.Add("System.Collections.Generic");
            Namespaces.Add("System.Linq");
            Namespaces.Add("System.IO");
            Namespaces.Add("System.Xml");
            CompileToMemory = true;

            AssemblyCache = new Dictionary<string, Assembly>();
            ReferencedAssemblies = new List<string>(); 
        }

        public string Render()
        {   
            ErrorMessage = null;

            var baseType = typeof(TemplateBase);

            RazorEngineHost host = new RazorEngineHost(new CSharpRazorCodeLanguage());
            host.DefaultBaseClass = baseType.FullName;
            // A fresh GUID per call keeps class names distinct; the leading underscore and
            // replaced dashes make it a legal C# identifier even when the GUID starts with a
            // digit.
            host.DefaultClassName = "_" + Guid.NewGuid().ToString().Replace("-", "_");
            host.DefaultNamespace = "__RazorHelper";

            foreach (string ns in
                this.Namespaces) host.NamespaceImports.Add(ns);

            RazorTemplateEngine engine = new RazorTemplateEngine(host);

            // Razor Parsing Part 1: Parse the page into a CodeDom Tree
            TextReader reader = new StringReader(Template);
            GeneratorResults razorResult = engine.GenerateCode(reader);

            // Razor Parsing Part  2: Compile the CodeDom Tree
            CSharpCodeProvider codeProvider = new CSharpCodeProvider();
            CodeGeneratorOptions options = new CodeGeneratorOptions();

            LastGeneratedCode = null;
            using (StringWriter writer = new StringWriter())
            {
                // The text form is kept only for diagnostics; compilation below works from the
                // same CodeDom tree.
                codeProvider.GenerateCodeFromCompileUnit(razorResult.GeneratedCode, writer, options);

                LastGeneratedCode = writer.ToString();  // capture generated code
            }

            // Missing files are skipped silently; load failures are logged only when
            // RunTime.CanLog is true and do not stop rendering.
            foreach (var ass in ReferencedAssemblies)
            {
                if (System.IO.File.Exists(ass))
                {
                    try
                    {
                        RunTime.ActiveWorkflow.Log.Debug(String.Format("Loading assembly from: {0}", ass), LogLevelEnum.Task);
                        System.Reflection.Assembly.LoadFrom(ass);
                    }
                    catch (Exception e)
                    {
                        if (RunTime.CanLog)
                        {
                            RunTime.ActiveWorkflow.Log.Error("Error loading assembly", e);
                        }
                    }
                }
            }

            // create compiler parameters and reference assemblies
            CompilerParameters compilerParameters = new CompilerParameters(ReferencedAssemblies.ToArray());

            // Core framework assemblies are added on top of the caller's list so the default
            // imports resolve.
            compilerParameters.ReferencedAssemblies.Add("System.dll");
            compilerParameters.ReferencedAssemblies.Add("System.Core.dll");
            compilerParameters.ReferencedAssemblies.Add("System.Xml.dll");
            compilerParameters.ReferencedAssemblies.Add("Microsoft.CSharp.dll");

            // default binary path is this runtime host so
            // we can reference this assembly and compiled fragments
            compilerParameters.ReferencedAssemblies.Add(Assembly.GetExecutingAssembly().Location);


            compilerParameters.GenerateExecutable = false;
            // Defaults to true from the constructor.
            compilerParameters.GenerateInMemory = CompileToMemory;

            if (!CompileToMemory)
            {
                // The "n" format yields 32 hex digits with no dashes, giving a unique file name
                // per render.
                compilerParameters.OutputAssembly = Path.Combine(TempAssemblyPath, "_" + Guid.NewGuid().ToString("n") + ".dll");
            }


            // Razor Parsing Part 3: Compile C# into Assembly
            CompilerResults loCompilerResults = codeProvider.CompileAssemblyFromDom(compilerParameters, razorResult.GeneratedCode);

            if (loCompilerResults.Errors.Count > 0)
            {
                StringBuilder errors = new StringBuilder();

                foreach (CompilerError compErr in loCompilerResults.Errors)
                {
                    // For example, "Line: 3\t Col: 7\t Error: ..." per error, appended without a
                    // separator.
                    string error = String.Format("Line: {0}\t Col: {1}\t Error: {2}", compErr.Line, compErr.Column, compErr.ErrorText);
                    errors.Append(error);

                    if (RunTime.CanLog)
                    {
                        RunTime.ActiveWorkflow.Log.Error(error);
                    }
                }

                // ErrorMessage holds the joined errors followed by the full generated source.
                ErrorMessage = errors.ToString() + "\r\n" + LastGeneratedCode;
                return null;
            }

            // cache the compiled assembly so it doesn't get loaded again
            AssemblyCache.Add(loCompilerResults.CompiledAssembly.FullName, loCompilerResults.CompiledAssembly);

            // This path returns null without setting ErrorMessage.
            if (loCompilerResults.CompiledAssembly.FullName == null)
            {
                return null;
            }

            // Load the assembly from the cache
            Assembly asm = AssemblyCache[loCompilerResults.CompiledAssembly.FullName];

            if (asm == null)
            {
                ErrorMessage = "Previously compiled assembly not found.";
                return null;
            }


            // Take the first type in the assembly as the template type
            Type type = null;
            // The first type GetTypes returns is taken as the template class.
            Type[] loTypes = asm.GetTypes();

            if (loTypes.Length > 0)
            {
                type = loTypes[0];
            }

            if (type == null)
            {
                ErrorMessage = "Unable to create type  ";
                return null;
            }

            string output = string.Empty;

            // Start with creating instance of the page class.
            using (TemplateBase instance = this.InstantiateTemplateClass(type))
            {
                if (instance == null)
                {
                    // InstantiateTemplateClass has already set ErrorMessage.
                    return null;
                }

                // Execute the template
                if (!this.InvokeTemplateInstance(instance, this.Context))
                {
                    // InvokeTemplateInstance has already set ErrorMessage.
                    return null;
                }

                // InvokeTemplateInstance has already disposed the Response. With the default
                // StringWriter its text is still readable after Close.
                output = instance.Response.ToString();
            }

            // Removes the compiler's temp folder and any on-disk assembly. Every exception is
            // swallowed, so a cleanup failure never discards the rendered output.
            try
            {
                if (Directory.Exists(loCompilerResults.TempFiles.BasePath))
                {
                    if (loCompilerResults.TempFiles.Count > 0)
                    {
                        foreach (string file in Directory.GetFiles(loCompilerResults.TempFiles.BasePath))
                        {
                            File.Delete(file);
                        }
                    }

                    // Directory.Delete without recursion needs an empty folder, hence the file
                    // loop above.
                    Directory.Delete(loCompilerResults.TempFiles.BasePath);
                }

                if (File.Exists(loCompilerResults.PathToAssembly))
                {
                    File.Delete(loCompilerResults.PathToAssembly);
                }
            }
            catch
            {

            }

            return output;
        }

        /// <summary>
        /// Writes the template text and every non-null variable value at debug level, only when a
        /// workflow log exists.
        /// </summary>
        private void Log()
        {
            if (RunTime.ActiveWorkflow.Log != null)
            {
                RunTime.ActiveWorkflow.Log.Debug(string.Format("Creating template based on: {0}", this.Template), LogLevelEnum.Task);
                LogVariables("Template", this.Context.Template);
                LogVariables("Current", this.Context.Current);
                LogVariables("Workflow", this.Context.Workflow);
                LogVariables("Application", this.Context.Application);
            }
        }

        /// <summary>
        /// Does nothing for a null or empty table and skips null values. The foreach casts every
        /// key to string, so a non-string key throws.
        /// </summary>
        private void LogVariables(string name, Hashtable variables)
        {
            if (variables != null && variables.Count > 0)
            {
                RunTime.ActiveWorkflow.Log.Debug(string.Format("{0} Variables", name), LogLevelEnum.Task);

                foreach (string key in variables.Keys)
                {
                    if (variables[key] != null)
                    {
                        RunTime.ActiveWorkflow.Log.Debug(string.Format("{0}: {1}", key, variables[key].ToString()), LogLevelEnum.Task);
                    }
                }
            }
        }

        /// <summary>
        /// Activator.CreateInstance needs a public parameterless constructor. The as cast yields
        /// null when the type does not derive from TemplateBase, which becomes an error message
        /// rather than an exception.
        /// </summary>
        protected virtual TemplateBase InstantiateTemplateClass(Type type)
        {
            TemplateBase template = Activator.CreateInstance(type) as TemplateBase;
            if (template == null)
            {
                this.ErrorMessage = "Couldn't activate type instance: " + type.FullName;
                return null;
            }

            // Gives the template access back to this helper and the shared host container.
            template.Engine = this;
            template.HostContainer = this.HostContainer;

            return template;
        }
        /// <summary>
        /// Executes the template instance with the given context.
        /// Returns false and sets ErrorMessage if execution fails.
        /// </summary>
        /// <returns></returns>
        protected virtual bool InvokeTemplateInstance(TemplateBase instance, object context)
        {
            try
            {
                // Context is assigned before Execute so the template body can read it.
                instance.Context = context;
                instance.Execute();
            }
            catch (Exception ex)
            {
                // For example, "Razor Template Execution Error: System.NullReferenceException - "
                // followed by the exception message.
                this.ErrorMessage = "Razor Template Execution Error: " + ex.GetType().ToString() + " - " + ex.Message;
                return false;
            }
            finally
            {
                // Runs whether Execute succeeds or throws. Disposing closes the writer and clears
                // the Response's Engine and HostContainer references.
                instance.Response.Dispose();
            }

            return true;
        }
    }
}

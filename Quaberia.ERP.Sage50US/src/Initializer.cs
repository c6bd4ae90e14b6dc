using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Sage.Peachtree.API;
using Quaberia.Core;

namespace Quaberia.ERP.Sage50US
{
  /// <summary>
  /// Initializer required by the Sage 50 US API
  /// </summary>
  /// <remarks>As this class is public it will automatically be used by Quaberia via Reflection</remarks>
  public class Initializer : IInitialize
  {
    /// <summary>
    /// Initialize the Sage 50 US APIs
    /// </summary>
    public void Initialize()
    {
      //Sage 50 US requires an initializer to be called before the API can be used.
      //See https://developer.sage.com/sage-50-us/accounting/docs/guides/core-concepts/application-initializer/

      //Attempt to load the initializer via the API reported by Sage 50 US
      var programDataPath = Environment.Is64BitOperatingSystem
        ? @"C:\Program Files (x86)\Common Files\Peach"
        : @"C:\Program Files\Common Files\Peach";

      //Load the API path from the config
      var apiConfig = Path.Combine(programDataPath, "Peachtree250.ini");
      // Every missing piece (config file, PROGRAMPATH line, resolver assembly, Initialize method)
      // silently skips initialization, so a failure here surfaces later as an API error rather
      // than at startup.
      if (File.Exists(apiConfig))
      {
        //Parse the config looking for path to the API
        var preferenceFile = File.ReadLines(apiConfig);

        //Get line we are looking for
        var peachtreeRegLine = preferenceFile.FirstOrDefault(l => l.StartsWith("PROGRAMPATH="));
        // Only the first PROGRAMPATH= line is used, and the prefix match is case-sensitive.
        if (!string.IsNullOrEmpty(peachtreeRegLine))
        {
          //Remove the key to get the path
          peachtreeRegLine = peachtreeRegLine.Substring("PROGRAMPATH=".Length);

          //Get the API assembly path which contains the Initializer
          var apiAssemblyPath = Path.Combine(peachtreeRegLine, @"API/Sage.Peachtree.API.Resolver.dll");
          // The resolver path is built from the configured program folder, so the assembly loaded
          // is whatever sits in that install's API folder.
          if (File.Exists(apiAssemblyPath))
          {
            //Load initializer assembly
            var apiAssembly = Assembly.LoadFrom(apiAssemblyPath);
            var initializerType = apiAssembly.GetType("Sage.Peachtree.API.Resolver.AssemblyInitializer");
            // If the resolver type is not found, initializerType is null and this line throws
            // instead of skipping.
            var initializeMethod = initializerType.GetMethod("Initialize");
            // Initialize is invoked as a static method with no arguments, so a matching instance
            // or parameterized overload would fail at Invoke.
            if (initializeMethod != null)
            {
              //Call initialize method
              initializeMethod.Invoke(null, null);
            }
          }
        }
      }
    }
  }
}

/*
 * A named list of from/to mappings that starts with a new random Id, an empty name and an empty
 * list.
 */
using System;
using System.Collections.Generic;

namespace Quaberia.Core.Objects
{
    public class DataMapping
    {
        public Guid Id { get; set; }
        public String Name { get; set; }
        public List<Mapping> Mappings { get; set; }

        public DataMapping()
        {
            Id = Guid.NewGuid();
            Name = String.Empty;
            Mappings = new List<Mapping>();
        }

        
    }
}

/*
 * Extension that eagerly maps each element of a sequence to TOutput through AutoMapper.
 */
using System.Collections.Generic;
using System.Linq;
using AutoMapper;

namespace Quaberia.SAAS.Xero.Extensions
{
    public static class IEnumerableExtensions
    {
        public static IEnumerable<TOutput> Map<TInput, TOutput>(this IEnumerable<TInput> records, IMapper mapper)
        {
            // ToList runs every mapping now, so mapping errors surface here rather than during
            // later enumeration.
            return records.Select(r => mapper.Map<TOutput>(r)).ToList();
        }
    }
}

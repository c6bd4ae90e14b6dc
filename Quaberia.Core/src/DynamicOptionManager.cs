/*
 * Caches option tables loaded by dynamic option providers, in one process-wide instance created on
 * first use. The key pairs the provider's type with the connection's Id. GetOptions returns a
 * cached table, or loads and stores one. RefreshOptions always reloads and replaces the entry.
 */
using System;
using System.Data;
using System.Linq;
using System.Runtime.Caching;
using Quaberia.Core.Connections;
using Quaberia.Core.Interfaces;

namespace Quaberia.Core;

public class DynamicOptionManager
{
    private static readonly Lazy<DynamicOptionManager> lazyInstantiate =
        new Lazy<DynamicOptionManager>(() =>
            new DynamicOptionManager());

    private MemoryCache _optionCache;
    /// <summary>
    /// This is a sliding expiry, so an entry lasts until it goes unread for 10 minutes.
    /// </summary>
    private const int CacheExpirationMinutes = 10;

    public static DynamicOptionManager Instance => lazyInstantiate.Value;

    private DynamicOptionManager()
    {
        _optionCache = new MemoryCache("DynamicOptionCache");
    }

    public DataTable GetOptions<TConnection>(IDynamicOptionProvider<TConnection> optionProvider, TConnection connection) where TConnection : Connection
    {
        string key = GenerateKey(optionProvider, connection);
        if (_optionCache.Contains(key)) return (DataTable)_optionCache[key]!;

        DataTable options = optionProvider.GetOptions(connection);
        _optionCache.Add(key, options, GetCacheItemPolicy());
        return options;
    }

    public DataTable RefreshOptions<TConnection>(IDynamicOptionProvider<TConnection> optionProvider, TConnection connection) where TConnection : Connection
    {
        DataTable options = optionProvider.GetOptions(connection);
        string key = GenerateKey(optionProvider, connection);
        // Set replaces any existing entry, unlike Add in GetOptions.
        _optionCache.Set(key, options, GetCacheItemPolicy());
        return options;
    }

    private string GenerateKey<TConnection>(IDynamicOptionProvider<TConnection> optionProvider, TConnection connection) where TConnection : Connection
    {
        // For example, the assembly-qualified type name, then "/", then the Id, so two instances
        // of one provider class share entries.
        return optionProvider.GetType().AssemblyQualifiedName + "/" + connection.Id.ToString();
    }

    private CacheItemPolicy GetCacheItemPolicy()
    {
        return new CacheItemPolicy()
        {
            SlidingExpiration = new TimeSpan(0, CacheExpirationMinutes, 0),
        };
    }
}

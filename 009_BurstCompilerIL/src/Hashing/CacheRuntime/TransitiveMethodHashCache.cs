/*
 * Defines the key and value stored in the transitive hash cache. A key records a visited item's
 * assembly and metadata token and a hash that mixes an options hash with the item's own hash, but
 * equality and hashing use that mixed hash alone. A value holds a transitive hash, the assembly
 * dependencies keyed by full name, a list of hash dependencies and a validity flag. Every accessor
 * and mutator first calls the owning cache's EnsureLockTaken, so all access must happen under that
 * cache's lock. Update marks a value valid, and DirtyAssembly marks it invalid when it depends on
 * the named assembly.
 */
using System;
using System.Collections.Generic;
using System.Reflection.Metadata.Ecma335;
using Burst.Compiler.IL.Helpers;
using Mono.Cecil;

namespace Burst.Compiler.IL.Hashing.CacheRuntime
{
    public readonly struct TransitiveHashCacheKey : IEquatable<TransitiveHashCacheKey>
    {
        public readonly AssemblyNameReferenceAndMetadata Assembly;
        public readonly int MetadataToken;
        public readonly Hash128 Hash;

        /// <summary>
        /// The options hash is written before the item's hash, so swapping the order yields a
        /// different key. The pooled builder goes back to the pool in the finally block even if
        /// Build throws.
        /// </summary>
        public TransitiveHashCacheKey(in ToVisit toVisit, in Hash128 optionsHash)
        {
            Assembly = toVisit.CachedHandle.AssemblyState.Inner.AssemblyName;
            MetadataToken = MetadataTokens.GetToken(toVisit.CachedHandle.Handle);
            
            var storage = ObjectPool<Hash128Builder, Hash128BuilderSettings>.Get();
            try
            {
                optionsHash.WriteTo(storage);
                toVisit.Hash.WriteTo(storage);
                Hash = storage.Build();
            }
            finally
            {
                ObjectPool<Hash128Builder, Hash128BuilderSettings>.Return(storage);
            }
        }

        public TransitiveHashCacheKey(in AssemblyNameReferenceAndMetadata assembly, int metadataToken, in Hash128 hash)
        {
            Assembly = assembly;
            MetadataToken = metadataToken;
            Hash = hash;
        }

        public override bool Equals(object obj) => obj is TransitiveHashCacheKey d && Equals(d);

        /// <summary>
        /// Assembly and MetadataToken play no part in equality, so two keys with the same Hash
        /// match even when their tokens differ.
        /// </summary>
        public bool Equals(TransitiveHashCacheKey other) => Hash.Equals(other.Hash);

        public override int GetHashCode() => Hash.GetHashCode();

        /// <summary>
        /// The token is printed as eight hex digits, so a token of 0x06000001 shows as 06000001.
        /// </summary>
        public override string ToString() => $"{Assembly.AssemblyNameReference.Name} {MetadataToken:X8} {Hash}";
    }

    public sealed class TransitiveHashCacheValue
    {
        private readonly TransitiveHashCache _cache;
        private readonly Dictionary<string, AssemblyNameReferenceAndMetadata> _assemblyDependencies;
        private Hash128 _transitiveHash;
        private bool _isValid;
        private readonly List<Hash128> _hashDependencies;

        public Hash128 TransitiveHash
        {
            get
            {
                EnsureLockTaken();
                return _transitiveHash;
            }
        }

        /// <summary>
        /// Returns the internal list itself rather than a copy, so changes a caller makes alter the
        /// stored dependencies.
        /// </summary>
        public List<Hash128> HashDependencies
        {
            get
            {
                EnsureLockTaken();
                return _hashDependencies;
            }
        }

        public bool IsValid
        {
            get
            {
                EnsureLockTaken();
                return _isValid;
            }
        }

        public TransitiveHashCacheValue(TransitiveHashCache cache)
        {
            _cache = cache;
            _assemblyDependencies = new Dictionary<string, AssemblyNameReferenceAndMetadata>();
            _hashDependencies = new List<Hash128>();
        }

        public IEnumerable<AssemblyNameReferenceAndMetadata> GetAssemblyDependencies()
        {
            EnsureLockTaken();
            return _assemblyDependencies.Values;
        }

        /// <summary>
        /// The empty check runs before any field is touched, so a rejected call leaves the earlier
        /// hash, dependencies and validity as they were. After that, both dependency collections
        /// are replaced outright, not merged.
        /// </summary>
        public void Update(in Hash128 hash, HashSet<AssemblyNameReferenceAndMetadata> assemblyDependencies,
            IEnumerable<Hash128> hashDependencies)
        {
            EnsureLockTaken();
            if (assemblyDependencies.Count == 0) throw new InvalidOperationException();
            
            _transitiveHash = hash;
            _assemblyDependencies.Clear();
            foreach (var dependency in assemblyDependencies)
            {
                var name = dependency.AssemblyNameReference.FullName;
                // Distinct set entries that share a full name keep only the first one enumerated,
                // because later ones are skipped rather than overwriting it.
                if (!_assemblyDependencies.ContainsKey(name))
                {
                    _assemblyDependencies.Add(name, dependency);
                }
            }

            _hashDependencies.Clear();
            _hashDependencies.AddRange(hashDependencies);
            _isValid = true;
        }

        /// <summary>
        /// Can only clear validity and never sets it; the match is by assembly full name, and a
        /// value becomes valid again only through Update.
        /// </summary>
        public void DirtyAssembly(AssemblyNameReference assemblyName)
        {
            EnsureLockTaken();
            if (_assemblyDependencies.ContainsKey(assemblyName.FullName))
            {
                _isValid = false;
            }
        }

        private void EnsureLockTaken()
        {
            _cache.EnsureLockTaken();
        }
    }
}

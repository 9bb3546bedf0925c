using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Security;
using System.Security.Permissions;
using System.Threading;
using System.Windows.Forms;
// ReSharper disable once RedundantUsingDirective

//  ReSharper disable InconsistentNaming
namespace LanguageSupportNS
{
    //This is based on the ResourceManager class from mscorellib.dll
    public class MyResourceManager: ResourceManager
    {
        /// <summary>
        /// Only baseName and assembly reach the base class; t and internalLookupEnabled are just
        /// stored.
        /// </summary>
        public MyResourceManager(Type t, string baseName, Assembly assembly, bool internalLookupEnabled) : base( baseName, assembly)
        {
            _contextTypeInfo = t;
            mInternalLookupEnabled = internalLookupEnabled;
        }
        /// <summary>
        /// This is from the Microsoft Version of resource manager it is just copied here so it can be modified 
        /// </summary>
        /// <param name="localResourceSets"></param>
        /// <param name="culture"></param>
        /// <param name="rs"></param>
        private static void AddResourceSet(Hashtable localResourceSets, CultureInfo culture, ref ResourceSet rs)
        {
            bool lockTaken = false;
            try
            {
                // Passing lockTaken by ref lets the finally block release the lock only if it was
                // acquired.
                Monitor.Enter(localResourceSets, ref lockTaken);
                ResourceSet cachedSet = (ResourceSet)localResourceSets[culture];
                if (cachedSet != null)
                {
                    // If a different set is already cached for this culture, the new one is
                    // disposed and the caller's reference is switched to the cached one, so each
                    // culture keeps one set.
                    if (!Equals(cachedSet, rs))
                    {
                        rs.Dispose();
                        rs = cachedSet;
                    }
                    return;
                }
                localResourceSets.Add(culture, rs);
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(localResourceSets);
                } 
            }
        }  
        private Type _contextTypeInfo;
        private bool mInternalLookupEnabled;
    }
}

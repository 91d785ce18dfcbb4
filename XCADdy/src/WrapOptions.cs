/*
 * Finds one options set in a named options pool of CADdy.FrameManager and wraps it as a dynamic
 * WrapObject. Find selects the set by name, and FindCurrent takes the pool's current set. Both
 * return null if the pool or the set is missing, or if any call throws.
 */
using System;
using System.Dynamic;
using System.Windows.Forms;

using  CADDYFRAMELib;
using  CADDYMODELLib;


namespace XCADdy
{
    /// <summary>
    /// Wrapper for objects
    /// </summary>
    public class WrapOptions : WrapObject 
    {
        public static WrapOptions Find(string strPool, string strOptions)
        {
            try
            {
                ICADdyOptions    options = null;

                CADdyOptionsPool optionsPool = CADdy.FrameManager.OptionsPools.Find(strPool);


                if (optionsPool != null)
                {
                    options = optionsPool.Find(strOptions);
                }

                // A missing pool leaves options null, so both "pool not found" and "set not found"
                // end in the final return of null.
                if (options != null)
                { return new WrapOptions(options); }
            }
            catch (Exception ex)
            {
            }
            return null;
        }

        public static WrapOptions FindCurrent(string strPool)
        {
            try
            {
                ICADdyOptions options = null;

                CADdyOptionsPool optionsPool = CADdy.FrameManager.OptionsPools.Find(strPool);


                if (optionsPool != null)
                {
                    // Uses the pool's current set instead of a named one; the null handling is the
                    // same as in Find.
                    options = optionsPool.Current;
                }

                if (options != null)
                { return new WrapOptions(options); }
            }
            catch (Exception ex)
            {
            }
            return null;
        }

        /// <summary>
        /// The private constructor means instances come only from Find and FindCurrent. The cast
        /// lets the base class read and write values by name.
        /// </summary>
        private WrapOptions(ICADdyOptions options) : base((ICADdyObject) options)
        {
        }
    }
}

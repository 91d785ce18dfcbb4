/*
 * Looks up one named value in a host options pool. It returns the caller's default when the pool,
 * the options set or the lookup is missing or throws.
 */
using System;
using System.Linq;
using MelraLor;
using CADDYFRAMELib;
using CADDYMODELLib;

namespace MelraLor
{
    class UtilsOptions
    {
        internal static object GetValue(string strPool, string strOptions, string strOption, object oDefault)
        {
            object oValue = oDefault;

            //Retrieve Option Value from the given Pool
            try
            {
                CADdyOptionsPool pool = CADdy.FrameManager.OptionsPools.Find(strPool);
                if (pool != null)
                {
                    ICADdyOptions options = pool.Current;

                    //Find other option
                    if (strOptions != "") options = pool.Find(strOptions);

                    if (options != null)
                    {
                        ICADdyObject obj = (ICADdyObject)options;
                        oValue = obj[strOption];
                    }
                }
            }
            catch (Exception)
            {
            }
            return oValue;
        }
    }
}

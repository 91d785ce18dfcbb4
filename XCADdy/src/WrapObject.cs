using System;
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using System.Windows.Forms;

using  CADDYFRAMELib;
using  CADDYMODELLib;


namespace XCADdy
{
    /// <summary>
    /// Wrapper for objects
    /// </summary>
    public class WrapObject : DynamicObject
    {
        /// <summary>
        /// The host object whose named values are read and written via its indexer.
        /// </summary>
        private ICADdyObject _obj;

        public static WrapObject Wrap(ICADdyObject obj)
        { return new WrapObject(obj); }

        protected WrapObject(ICADdyObject obj)
        {
            _obj = obj;
        }

        /// <summary>
        /// Returns false instead of throwing when the host rejects the name or the value.
        /// </summary>
        public bool setValue(string name, object value)
        {
            try
            {
                _obj[name] = value;
                return true;
            }
            catch (Exception ex)
            {
            }
            return false;
        }

        /// <summary>
        /// Returns null both for a failed read and for a stored null, so the two cannot be told
        /// apart.
        /// </summary>
        public object getValue(string name)
        {
            try
            {
                return _obj[name];
               
            }
            catch (Exception ex)
            {
            }
            return null;
        }

   
        /// <summary>
        /// Assumes the wrapped object can be enumerated as an options pool of names; for other
        /// objects the cast throws.
        /// </summary>
        public override IEnumerable<string> GetDynamicMemberNames()
        {
            ICADdyOptionsPool pool = (ICADdyOptionsPool) _obj;

            // The set removes duplicate names.
            HashSet<string> setNames = new HashSet<string>();
            foreach (string s in pool)
            {
                setNames.Add(s);
            }

            return setNames;
        }

        // This is called when a binder requires late binding for a get operation on this object. 
        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            // Always reports success, so reading an unknown name yields null instead of a binder
            // exception.
            result = getValue(binder.Name);

         
            return true;
        }

        // This is called when a binder requires late binding for a set operation on this object. 
        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            // Returning false makes the dynamic binder throw for a rejected assignment.
            return setValue(binder.Name, value);
        }
    }
}

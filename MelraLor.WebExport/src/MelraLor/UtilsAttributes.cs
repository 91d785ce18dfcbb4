using System;
using System.Collections.Generic;
using System.Linq;
using MelraLor;
using CADDYFRAMELib;
using CADDYMODELLib;

namespace MelraLor
{
    class UtilsAttributes
    {
        /// <summary>
        /// Retrieves an existing CADdyUserAttTypeString with the given name, or if none exists, creates a new one
        /// </summary>
        internal static CADdyUserAttTypeString CreateOrFindAttTypeString(string name)
        {
            // An existing type is reused, so a name maps to one attribute type shared by all
            // objects.
            CADdyUserAttTypeString attType = CADdy.ModelManager.UserAttTypeManager.FindUserAttTypeString(name);
            if (attType == null)
                attType = CADdy.ModelManager.UserAttTypeManager.CreateUserAttTypeString(name, 1, 0, 0, 0, 0, 0, tagATTSTRGTYPE.ATTSTRG_STRG, 1);
            return attType;
        }


        /// <summary>
        /// Creates a new UserAttribute on the given object with the given name and value. 
        /// </summary>
        /// <remarks>
        /// The UserAttribute is created even if it does not exist in the UserAttTypes manager. 
        /// If such a UserAttType does not exist, a new one of type String is created
        /// </remarks>
        public static CADDYMODELLib.ICADdyOpUserAttInst CreateAttribute(CADDYMODELLib.ICADdyOpObject opObj, string name, string value)
        {
            ICADdyUserAttributes ua = (ICADdyUserAttributes)opObj;
            CADdyOpUserAttInstString inst;
            CADdyUserAttTypeString attType = CreateOrFindAttTypeString(name);

            // The returned instance is already attached to opObj, so callers only need the typed
            // handle.
            ua.AddUserAttString(attType, value, out inst);

            return (ICADdyOpUserAttInst)inst;
        }


        /// <summary>
        /// Adds a text as part of the attribute the attInst.
        /// </summary>
        public static void AddAttributeText(CADDYMODELLib.ICADdyOp2DGroup group, CADDYMODELLib.ICADdyOpUserAttInst attInst, CADDYMODELLib.CADdyOp2DText opText)
        {
            // The text is first made a child of the group, then linked to the attribute. The link
            // alone would not place it in the drawing.
            ICADdyParent iGroup1 = (ICADdyParent)group;
            iGroup1.Add((ICADdyChild)opText);

            //Put text in OpUserAttInst
            ICADdyOpUserAttInstTexts ICADopUAIT1 = attInst.OpUserAttInstTexts;
            ICADopUAIT1.Add(opText);


            //Create an Attribute to give access to the text of this CADdyOp2DText object
            ICADdyUserAttributes UA1 = (ICADdyUserAttributes)opText;
            CADdyOpUserAttInstString inst1;
            CADdyUserAttTypeString attType = CreateOrFindAttTypeString("Attribute");

            // The extra "Attribute" string on the text stores the owning attribute's type name, so
            // the text can be traced back to it.
            UA1.AddUserAttString(attType, attInst.UserAttType.Name, out inst1);
        }

        public static CADDYMODELLib.ICADdyOpUserAttInst FindOpUserAttInst(CADDYMODELLib.ICADdyObject obj, string name)
        {
            // The collection is indexed from 1, and the loop ends at the first index that returns
            // null rather than using Count.
            int i = 1;
            CADDYMODELLib.ICADdyUserAttributes UA1 = (CADDYMODELLib.ICADdyUserAttributes)obj;
            CADDYMODELLib.ICADdyOpUserAttInstances opUAInsts1 = UA1.OpUserAttInstances;
            for (CADDYMODELLib.ICADdyOpUserAttInst anOpUAI1 = opUAInsts1[i]; anOpUAI1 != null; anOpUAI1 = opUAInsts1[i])
            {
                // The match is exact and case-sensitive. Only the first instance with the name is
                // returned.
                if (anOpUAI1.UserAttType.Name.Equals(name))
                {
                    return anOpUAI1;
                }
                i++;
            }
            return null;
        }

        /// <summary>
        /// Return all OpUserAttInst of the given object. This object can be Model, OpObject or CADdyObject.
        /// </summary>
        public static ICADdyOpUserAttInstances FindAllOpUserAttInstances(ICADdyObject obj)
        {
            ICADdyUserAttributes UA1 = (ICADdyUserAttributes)obj;
            return UA1.OpUserAttInstances;
        }


        /// <summary>
        /// Removes the user attribute with the given name from the given OpObject
        /// </summary>
        public static void RemoveAttribute(CADDYMODELLib.ICADdyOpObject opObject, string name)
        {
            int i = 1;
            CADDYMODELLib.ICADdyUserAttributes UA1 = (CADDYMODELLib.ICADdyUserAttributes)opObject;
            CADDYMODELLib.ICADdyOpUserAttInstances opUAInsts1 = UA1.OpUserAttInstances;
            // The index advances only past a kept item, because later items shift down after a
            // removal.
            for (CADDYMODELLib.ICADdyOpUserAttInst anOpUAI1 = opUAInsts1[i]; anOpUAI1 != null; anOpUAI1 = opUAInsts1[i])
            {
                if (anOpUAI1.UserAttType.Name.Equals(name))
                {
                    UA1.RemoveUserAttribute(anOpUAI1); 
                }
                else
                    i++;
            }
        }
        
        /// <summary>
        /// Removes all user attributes of the given group
        /// </summary>
        public static void ClearAttributes(CADDYMODELLib.ICADdyOp2DGroup group)
        {
            CADDYMODELLib.ICADdyUserAttributes UA1 = (CADDYMODELLib.ICADdyUserAttributes)group;
            CADDYMODELLib.ICADdyOpUserAttInstances opUAInsts1 = UA1.OpUserAttInstances;
            // References are copied out first so that removing them does not change the indexes
            // still being read.
            int count = opUAInsts1.Count;

            List<CADDYMODELLib.ICADdyOpUserAttInst> removeItems = new List<CADDYMODELLib.ICADdyOpUserAttInst>();
            for (int i = 1; i <= count; i++)
            {
                removeItems.Add(opUAInsts1[i]);
            }
            foreach (CADDYMODELLib.ICADdyOpUserAttInst attItem in removeItems)
            {
                UA1.RemoveUserAttribute(attItem); 
            }
        }

    }
}

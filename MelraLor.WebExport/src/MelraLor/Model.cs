/*
 * Describes the exported model as a tree. Model holds the top-level Child nodes, and each Child
 * holds its own children. Each Child gets a string Id from a static counter that all nodes in all
 * models share. FindChild searches depth first in pre-order: it checks a node before its
 * descendants and returns the first match, or null.
 */
using System;
using System.Collections.Generic;
using CADDYDATATYPESLib;

namespace MelraLor
{
    /// <summary>
    /// The classes Model and Model.Child describe the hierarchical structure 
    /// of the exported model in form of a tree.
    /// </summary>
    class Model
    {
        internal class Child
        {
            /// <summary>
            /// Each constructor call increments this counter, so the first node created gets Id
            /// "1", the next "2", and so on across every Model.
            /// </summary>
            static long _id = 0;
            public string Id { get; set; }
            public string Type { get; set; }
            public string Name { get; set; }
            public string FileName { get; set; }
            public bool IsPart { get; set; }
            public bool IsVisible { get; set; }
            public string Transform { get; set; }
            public string RefId { get; set; }
            public Dictionary<string, string> Attributes { get; set; }
            public List<Child> Children { get; set; }

            public Child(string Type, string Name, string FileName, 
                bool IsPart, bool IsVisible, string Transform, string RefId)
            {
                _id++;

                Id = _id.ToString();
                this.Type = Type;
                this.Name = Name;
                this.FileName = FileName;
                this.IsPart = IsPart;
                this.IsVisible = IsVisible;
                this.Transform = Transform;
                this.RefId = RefId;
                Attributes = new Dictionary<string, string>();
                Children = new List<Child>();
            }

            /// <summary>
            /// Transform a transformation matrix into a string
            /// </summary>
            /// <param name="t">transformation matrix</param>
            /// <returns>transformation matrix as string</returns>
            static public string Transform3DToString(CADdy3DTransform t)
            {
                // A null matrix becomes an empty string.
                if (t == null)
                    return "";

                string s = "";
                for (int i = 0; i <= 3; i++)
                    for (int j = 0; j <= 3; j++)
                    {
                        // The outer loop runs over the second index, so values come out in the
                        // order t[0,0], t[1,0], t[2,0], t[3,0], t[0,1] and so on. A decimal comma
                        // becomes a point, for example "1,5" becomes "1.5", so it cannot be
                        // confused with the separator.
                        string t1 = t[j, i].ToString().Replace(",", ".");
                        s += t1 + ",";
                    }
                // Removes the trailing separator, which leaves 16 values such as
                // "1,0,0,0,0,1,...".
                return s.TrimEnd(new char[] { ',' });
            }

            /// <summary>
            /// Checks each direct child before searching that child's subtree, and returns null
            /// when nothing under this node matches.
            /// </summary>
            public Child FindChild(string Id)
            {
                Child c = null;
                foreach (Child child in Children)
                {
                    if (child.Id.Equals(Id))
                    {
                        return child;
                    }
                    c = child.FindChild(Id);
                    if (c != null)
                        return c;
                }
                return c;
            }
        }

        public List<Child> Children { get; set; }


        public Model()
        {
            Children = new List<Child>();
        }

        /// <summary>
        /// Depth-first search of the top-level children and their descendants; null means no match.
        /// </summary>
        public Child FindChild(string Id)
        {
            Child c = null;
            foreach (Child child in Children)
            {
                if (child.Id.Equals(Id))
                    return child;
                c = child.FindChild(Id);
                if (c != null)
                    return c;
            }
            return c;
        }
    }
}

// Stand-in for the CAD host's model: 3D groups, solids, user attributes and part references read
// from a JSON model file, fonts, the target solids and their OBJ export.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Newtonsoft.Json.Linq;
using CADDYDATATYPESLib;
using CADDYDIMENSIONLib;
using CADDYFRAMELib;
using CADDYMODELLib;
using CADDYPARTSLib;

namespace CADdyHost
{
	internal class ModelManager : ICADdyModelManager
	{
		private readonly OpModel _model = new OpModel();
		private readonly UserAttTypeManager _attTypes = new UserAttTypeManager();

		/// <summary>
		/// The model file: { "groups": [ { "name", "type": "simple"|"part"|"assembly", "visible",
		/// "attributes": { name: value }, "part": { "name", "transform": [16, row-major] },
		/// "solids": [ { "name", "vertices": [[x,y,z]...], "faces": [[0-based indices]...] } ],
		/// "groups": [...] } ] }
		/// </summary>
		internal ModelManager(Host host, string modelFile)
		{
			if (modelFile != null)
				LoadGroups(JObject.Parse(File.ReadAllText(modelFile))["groups"], _model);
		}

		internal PartManager Parts { get; } = new PartManager();
		internal DimensionManager Dimensions { get; } = new DimensionManager();

		public CADdyOpModel Model { get { return _model; } }
		public CADdy2DFactory Factory2D { get; } = new Factory2D();
		public CADdy3DFactory Factory3D { get; } = new Factory3D();
		public CADdyOpFontManager OpFontManager { get; } = new FontManager();
		public CADdyOpSymbolManager OpSymbolManager { get; } = new SymbolManager();
		public CADdyUserAttTypeManager UserAttTypeManager { get { return _attTypes; } }
		public CADdyResolution GlobalResolution { get; } = new Resolution();

		public CADdyOpObjectList CreateOpObjectList()
		{
			throw new NotImplementedException();
		}

		private void LoadGroups(JToken groups, Node parent)
		{
			if (groups == null)
				return;
			foreach (JObject g in groups)
			{
				Group group = new Group((string)g["name"]);
				string type = (string)g["type"] ?? "simple";
				group.GroupType = type == "part" ? tagGROUPTYPE.GROUP_PART : type == "assembly" ? tagGROUPTYPE.GROUP_ASSEMBLY : tagGROUPTYPE.GROUP_SIMPLE;
				group.IsVisible = (bool?)g["visible"] == false ? 0 : 1;
				parent.Add(group);
				if (g["attributes"] is JObject attributes)
					foreach (JProperty a in attributes.Properties())
						group.AddUserAttString(_attTypes.Get(a.Name), (string)a.Value, out CADdyOpUserAttInstString inst);
				if (g["part"] is JObject part)
					group.Part = new PartReference((string)part["name"], new Transform3D(part["transform"].Select(v => (double)v).ToArray()));
				LoadGroups(g["groups"], group);
				foreach (JObject s in g["solids"] ?? new JArray())
					group.Add(new Solid((string)s["name"],
						s["vertices"].Select(v => v.Select(c => (double)c).ToArray()).ToList(),
						s["faces"].Select(f => f.Select(i => (int)i).ToArray()).ToList()));
			}
		}

		/// <summary>
		/// Wavefront OBJ of the solids: "o name", "v x y z", "f a b c" (1-based over all solids).
		/// </summary>
		internal void ExportObj(CADdyOp3DSolids solids, string file)
		{
			if (solids == null)
				throw new COMException("No target solids");
			StringBuilder obj = new StringBuilder();
			int offset = 0;
			foreach (Solid solid in solids)
			{
				obj.Append("o ").Append(solid.Name).Append('\n');
				foreach (double[] v in solid.Vertices)
					obj.Append(string.Format(CultureInfo.InvariantCulture, "v {0} {1} {2}\n", v[0], v[1], v[2]));
				foreach (int[] f in solid.Faces)
					obj.Append("f ").Append(string.Join(" ", f.Select(i => (i + 1 + offset).ToString(CultureInfo.InvariantCulture)))).Append('\n');
				offset += solid.Vertices.Count;
			}
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
			File.WriteAllText(file, obj.ToString());
		}
	}

	/// <summary>
	/// A model object: a child of its parent, a parent of its children, with user attributes.
	/// </summary>
	internal class Node : ICADdyParent, ICADdyChild, ICADdyObject, ICADdyOpObject, ICADdyUserAttributes
	{
		private readonly string _class;
		private readonly List<Node> _children = new List<Node>();
		private readonly AttInstances _attributes = new AttInstances();
		private Node _parent;

		internal Node(string className) { _class = className; }

		public void Add(ICADdyChild child)
		{
			Node node = (Node)child;
			node._parent?._children.Remove(node);
			node._parent = this;
			_children.Add(node);
		}

		public void Remove(ICADdyChild child)
		{
			Node node = (Node)child;
			if (_children.Remove(node))
				node._parent = null;
		}

		public ICADdyChild First { get { return _children.Count == 0 ? null : _children[0]; } }

		public ICADdyParent Parent { get { return _parent; } }

		public ICADdyChild Next
		{
			get
			{
				if (_parent == null)
					return null;
				int i = _parent._children.IndexOf(this) + 1;
				return i < _parent._children.Count ? _parent._children[i] : null;
			}
		}

		/// <summary>
		/// Model objects have no values by name.
		/// </summary>
		public object this[string sName]
		{
			get { throw new COMException("Unknown value " + sName); }
			set { throw new COMException("Unknown value " + sName); }
		}

		public CADdyClassInfo ClassInfo { get { return new ClassInfo(_class); } }

		public void AddUserAttString(CADdyUserAttTypeString pIUserAttTypeString, string sValue, out CADdyOpUserAttInstString ppIUserAttInstString)
		{
			AttInst inst = new AttInst((AttType)pIUserAttTypeString, sValue);
			_attributes.List.Add(inst);
			ppIUserAttInstString = inst;
		}

		public CADdyOpUserAttInstances OpUserAttInstances { get { return _attributes; } }

		public void RemoveUserAttribute(ICADdyOpUserAttInst pIOpUserAttInst)
		{
			_attributes.List.Remove((AttInst)pIOpUserAttInst);
		}
	}

	internal class OpModel : Node, CADdyOpModel
	{
		internal OpModel() : base("XOpModel") { }
	}

	internal class Group : Node, CADdyOp3DGroup
	{
		internal Group(string name) : base("XOp3DGroup") { Name = name; }

		public string Name { get; set; }
		public tagGROUPTYPE GroupType { get; set; }
		public int IsVisible { get; set; }
		internal PartReference Part { get; set; }
	}

	internal class Solid : Node, CADdyOp3DSolid
	{
		internal Solid(string name, List<double[]> vertices, List<int[]> faces) : base("XOp3DSolid")
		{
			Name = name;
			Vertices = vertices;
			Faces = faces;
		}

		public string Name { get; }
		internal List<double[]> Vertices { get; }
		internal List<int[]> Faces { get; }
	}

	internal class Solids : CADdyOp3DSolids
	{
		private readonly List<ICADdyOp3DSolid> _solids = new List<ICADdyOp3DSolid>();

		public int Count { get { return _solids.Count; } }

		public void Add(ICADdyOp3DSolid pSolid)
		{
			_solids.Add(pSolid);
		}

		public IEnumerator GetEnumerator()
		{
			return _solids.GetEnumerator();
		}
	}

	internal class ClassInfo : CADdyClassInfo
	{
		internal ClassInfo(string name) { Name = name; }

		public string Name { get; }
	}

	// user attributes

	internal class AttType : CADdyUserAttTypeString, ICADdyUserAttType
	{
		internal AttType(string name) { Name = name; }

		public string Name { get; set; }
	}

	internal class AttInst : CADdyOpUserAttInstString, ICADdyOpUserAttInst
	{
		internal AttInst(AttType type, string value)
		{
			UserAttType = type;
			ValueAsString = value;
		}

		public ICADdyUserAttType UserAttType { get; }
		public string ValueAsString { get; set; }
		public CADdyOpUserAttInstTexts OpUserAttInstTexts { get; } = new AttTexts();
	}

	internal class AttTexts : CADdyOpUserAttInstTexts
	{
		private readonly List<CADdyOp2DText> _texts = new List<CADdyOp2DText>();

		public void Add(CADdyOp2DText pIOp2DText)
		{
			_texts.Add(pIOp2DText);
		}

		public IEnumerator GetEnumerator()
		{
			return _texts.GetEnumerator();
		}
	}

	/// <summary>
	/// 1-based; null past the end.
	/// </summary>
	internal class AttInstances : CADdyOpUserAttInstances
	{
		internal List<AttInst> List { get; } = new List<AttInst>();

		public ICADdyOpUserAttInst this[int lIndex] { get { return lIndex >= 1 && lIndex <= List.Count ? List[lIndex - 1] : null; } }

		public int Count { get { return List.Count; } }

		public IEnumerator GetEnumerator()
		{
			return List.GetEnumerator();
		}
	}

	internal class UserAttTypeManager : CADdyUserAttTypeManager
	{
		private readonly Dictionary<string, AttType> _types = new Dictionary<string, AttType>();

		public CADdyUserAttTypeString FindUserAttTypeString(string sName)
		{
			AttType type;
			return _types.TryGetValue(sName, out type) ? type : null;
		}

		public CADdyUserAttTypeString CreateUserAttTypeString(string sName, int lVisible, int lFlag1, int lFlag2, int lFlag3, int lFlag4, int lFlag5, tagATTSTRGTYPE eType, int lLength)
		{
			return _types[sName] = new AttType(sName);
		}

		internal AttType Get(string name)
		{
			return (AttType)(FindUserAttTypeString(name) ?? CreateUserAttTypeString(name, 1, 0, 0, 0, 0, 0, tagATTSTRGTYPE.ATTSTRG_STRG, 1));
		}
	}

	// parts, target, fonts, and the 2D factory, symbols and dimensions, which no add-in runs here

	internal class PartManager : ICADdyPartManager
	{
		/// <summary>
		/// The group's part reference, or null.
		/// </summary>
		public CADdy3DPartReference Get3DPartReference(CADdyOp3DGroup pGroup)
		{
			return (pGroup as Group)?.Part;
		}
	}

	internal class PartReference : CADdy3DPartReference
	{
		internal PartReference(string name, CADdy3DTransform transformation)
		{
			Name = name;
			Transformation = transformation;
		}

		public string Name { get; }
		public CADdy3DTransform Transformation { get; }
	}

	internal class TargetManager : CADdyTargetManager
	{
		public CADdyOp3DSolids TargetOp3DSolids { get; set; }
	}

	internal class Factory3D : CADdy3DFactory
	{
		public CADdyOp3DSolids CreateOp3DSolids()
		{
			return new Solids();
		}
	}

	internal class OpFont : CADdyOpFont
	{
		internal OpFont(string name) { Name = name; }

		internal string Name { get; }
	}

	/// <summary>
	/// The loaded fonts; "Standard" is loaded and current from the start.
	/// </summary>
	internal class FontManager : CADdyOpFontManager
	{
		private readonly List<OpFont> _fonts = new List<OpFont>();

		internal FontManager()
		{
			_fonts.Add(new OpFont("Standard"));
		}

		public CADdyOpFont SearchFont(string sName)
		{
			return _fonts.Find(f => f.Name.Equals(sName, StringComparison.OrdinalIgnoreCase));
		}

		public void CreateTrueTypeFont(string sName)
		{
			if (SearchFont(sName) == null)
				_fonts.Add(new OpFont(sName));
		}

		/// <summary>
		/// Loads the font file, named as the file (after the last / or \); a missing file loads nothing.
		/// </summary>
		public void ReadFontFromFile(string sFile)
		{
			if (File.Exists(sFile))
				CreateTrueTypeFont(Path.GetFileNameWithoutExtension(sFile.Replace('\\', '/')));
		}

		public CADdyOpFont CurrentFont { get { return _fonts[0]; } }

		public CADdyOpFont FontFromTextOptions(string sTextOptions)
		{
			throw new NotImplementedException();
		}
	}

	internal class Factory2D : CADdy2DFactory
	{
		public CADdyOpTextStyle CreateOpTextStyleFromTextOptions(string sTextOptions)
		{
			throw new NotImplementedException();
		}

		public CADdyOp2DText CreateOp2DText(CADdy2DPosition pPosition, CADdyAngle pDirection, string sText, CADdyOpTextStyle pTextStyle)
		{
			throw new NotImplementedException();
		}
	}

	internal class SymbolManager : CADdyOpSymbolManager
	{
		public void ConnectLibrary(string sLibrary)
		{
			throw new NotImplementedException();
		}

		public CADdyOp2DSymbols this[string sLibrary] { get { throw new NotImplementedException(); } }

		public CADdyOp2DSymbol InsertOp2DSymbol(string sLibrary, string sPath, CADdy2DPosition pPosition, CADdyAngle pAngle, double dScale)
		{
			throw new NotImplementedException();
		}
	}

	internal class DimensionManager : ICADdyDimensionManager { }
}

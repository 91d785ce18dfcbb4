using CADDYDATATYPESLib;
using CADDYFRAMELib;
using CADDYMODELLib;
using System;
using System.Runtime.InteropServices;

namespace MelraLor
{
	/// <summary>
	/// Static helpers that insert, detach, place and fit library symbols through the CADdy model
	/// and data type managers.
	/// </summary>
	class UtilsSymbols
	{
		/// <summary>
		/// Open lib.
		/// 
		/// Deprecated.
		/// </summary>
		/// <returns>The lib.</returns>
		/// <param name="name">Name.</param>
		internal static string[] openLibrary(string name) {
			string[] names = null;

			// The library must be connected before the symbol manager can be indexed by its name.
			CADdy.ModelManager.OpSymbolManager.ConnectLibrary(name);
			ICADdyOp2DSymbols libIDs = CADdy.ModelManager.OpSymbolManager[name];
			// The array is sized from Count, so the enumeration below is expected to yield exactly
			// Count names.
			names = new string[libIDs.Count];

			int id = 0;
			foreach (string symbolName in libIDs) {
				names [id] = symbolName;
				id++;
			}
			return names;
		}

		/// <summary>
		///     This function inserts a symbol from a library into the model (commonly sketch).
		/// </summary>
		/// <returns>
		/// The symbol.
		/// </returns>
		/// <param name='library' >Library name without trailing "lib"!</param>
		/// <param name='path'    >Symbol name with path (if grouped) e.g. "TOOLS/CROSS"</param>
		/// <exception cref="System.Runtime.InteropServices.COMException">
		/// Thrown, if an unlicensed library is addressed.
		/// </exception>
		internal static CADDYMODELLib.ICADdyOp2DSymbol  insertSymbol(string library, string path) {
			CADdy2DPosition pos   = CADdy.DataTypesManager.Create2DPosition(0.0, 0.0);
			CADdyAngle      angle = CADdy.DataTypesManager.CreateAngle(0);
			double          scale = 1.0;
			// Inserts at the origin with angle 0 and scale 1, so any later placement starts from
			// the symbol's own library transformation.
			CADdyOp2DSymbol symbol = CADdy.ModelManager.OpSymbolManager.InsertOp2DSymbol(library, path,
				pos, angle, scale);
			return symbol;
		}

		/// <summary>
		/// This function returns one unplaced symbol from a library file (instead
		/// of placing it into the model).
		///
		/// Because this method returns an element with undefined transformation
		/// matrix and undefined reference point, the functions "getTransform" und
		/// "getUntransformedReferencePoint" should be used before operating upon
		/// via e.g. "FitInBox". Example:
		/// <code>
		/// double x, y, angle, scale;
		/// symbol.getUntransformedReferencePoint(); // de-referencing local symbol
		/// symbol.getTransform(x, y, angle, scale);
		/// Op2DSymbol s = symbol.insertSymbol(...);
		/// s.FitInBox(b, angle, scale, true, 1.0E-6);
		/// </code>
		/// </summary>
		/// <returns>The symbol.</returns>
		/// <param name="library">Library.</param>
		/// <param name="path">Path.</param>
		internal static CADDYMODELLib.ICADdyOp2DSymbol getSymbol(string library, string path) {
			// The symbol is inserted into the model first and then detached from its parent, so
			// the caller gets an element that belongs to no parent.
			CADDYMODELLib.ICADdyOp2DSymbol symbol = insertSymbol(library, path);
			// A null from insertion is passed through unchanged; no parent is touched then.
			if (symbol != null) {
				ICADdyChild sym = (ICADdyChild)symbol;
				ICADdyParent formerParent = sym.Parent;
				formerParent.Remove(sym);
			}
			return symbol;
		}

		/// <summary>
		/// Finds the symbol by name in a given group
		/// </summary>
		/// <returns>
		/// The symbol in group.
		/// </returns>
		/// <param name='group' >Model object of existing library</param>
		/// <param name='symbolName'>Symbol name e.g. "TOOLS/CROSS"</param>
		public static CADDYMODELLib.ICADdyOp2DSymbol FindSymbolInGroup(
			CADDYMODELLib.ICADdyOp2DGroup group, string symbolName)
		{
			ICADdyParent parent = (ICADdyParent)group;

			// Walks only the direct children of the group; nested groups are not searched.
			for (ICADdyChild child = parent.First; child != null; child = child.Next)
			{
				ICADdyObject childObject = (ICADdyObject)child;
				// Only children whose class name is "XOpSymbol" are cast to a symbol; other
				// children are skipped.
				if (childObject.ClassInfo.Name.Equals("XOpSymbol")) {
					ICADdyOp2DSymbol sym = (ICADdyOp2DSymbol)child;
					// Slashes are stripped before comparing, so "TOOLS/CROSS" in the model matches
					// a symbolName of "TOOLS/CROSS" only if it is given as "TOOLSCROSS".
					String testName = sym.Name.Replace("/", "");
					if (testName.Equals (symbolName)) {
						return sym;
					}
				}
			}
			// Null when no direct child matches.
			return null;
		}

		/// <summary>
		///     This function places an element into the target system (sketch e.g.) free transformed translated, scaled and rotated
		/// </summary>
		/// <param name='symbol' >some ICADdyOp2D* element created by
		/// <see cref="CADdy.Factory2D"/> or other methods referring to 2D geometry</param>
		/// <param name='pos'    >the target point for <b>Ref1</b> (center of the target system box e.g.)</param>
		/// <param name='angle'  >target <b>Ang2</b> - <b>A(Ang1, Ref1)</b></param>
		/// <param name='scaleX' >scale factor for X-direction;  target <b>scalex</b>      - <b>A(Ref1)</b></param>
		/// <param name='scaleY' >scale factor for Y-direction;  target <b>scaley</b>      - <b>A(Ref1)</b></param>
		///<remarks>
		///    <b>Ref1</b> - reference position 1 of the symbol/element, - X,Y definition ruled by the symbol/library responsibility
		///    <para><b>pos</b> - placement position of the reference <b>Ref1</b>, - X,Y definition ruled by sketch application scope</para>
		///    <para><b>Ang1</b> - reference angle_i of the symbol/element, - definition ruled by the symbol/library responsibility</para>
		///    <para><b>angle</b> - placement angle_f of reference <b>Ang2</b> in sketch application scope</para>
		///    <para><b>A</b> - the affine 2D transformation applied to the symbol/element - see Remarks~1</para>
		///
		/// <tr valign="top">
		/// <td><b>Remarks</b></td>
		/// <td>
		///     <ol>
		///         <li>The affine 2D transformation of the symbol/element <b>A</b> build up as follows (mathematical operations
		/// in this description are not executed physically during data processing, but rather at a mathematical level
		/// only - for drawing always only the resulting affine 2D transformation in its effect <b>A</b> is applied;
		///     <para>during data transfer only the <b>Ref1</b> and <b>Ang1</b> reference values are transferred as base
		/// information, rather than the affine 2D transformation in its effect <b>A</b>):</para>
		///             <ol>
		///                 <li>- move from <b>Ang2</b> to <b>Ref1</b> : <math>T(-Ang2)</math></li>
		/// <li>- mirror at X (if necessary) : <math>MirX</math></li>
		/// <li>- scale in X from <b>Ref1</b>, target <b>scalex</b> : <math>S(scalex, Ref1)</math></li>
		/// <li>- scale in Y from <b>Ref1</b>, target <b>scaley</b> : <math>S(scaley, Ref1)</math></li>
		/// <li>- rotate from <b>Ang2</b> to axis <b>Ref1</b>, angle <b>angle</b> : <math>R(Ang1, Ref1)</math></li>
		/// <li>- move from <b>Ref1</b> to <b>pos</b> : <math>T(pos)</math></li>
		///             </ol>
		/// </li>
		///         <li>The used mathematical symbols (here based on the CADdy 2D transformation classes):</li>
		///         <loweralpha>
		///             <li>- <b>scalex</b> - <b>double</b></li>
		/// <li>- <b>scaley</b> - <b>double</b></li>
		/// <li>- <b>Ref1</b> - <b>CADdy2DPosition</b></li>
		/// <li>- <b>Ang2</b> - <b>CADdyAngleRel</b></li>
		/// <li>- <b>MirX</b> - <b>CADdy2DTransform</b></li>
		/// <li>- <b>S(scalex, Ref1)</b> - <b>CADdy2DTransform</b></li>
		/// <li>- <b>S(scaley, Ref1)</b> - <b>CADdy2DTransform</b></li>
		/// <li>- <b>R(Ang1, Ref1)</b> - <b>CADdy2DTransform</b></li>
		/// <li>- <b>T(pos)</b> - <b>CADdy2DTransform</b></li>
		///         </loweralpha>
		///     </ol>
		/// </td>
		/// </tr>
		///  </remarks>
		internal static void placeSymbol(ICADdyOp2DSymbol symbol, ICADdy2DPosition pos, ICADdyAngleRel angle, double scaleX, double scaleY) {
			// Ref1 is taken back to the symbol's native coordinates, so the new transformation
			// replaces the old one rather than being stacked on it.
			ICADdy2DPosition ref1 = getUntransformedReferencePoint(symbol);
			CADdy2DTransform transform = calcPlaceTransformation(ref1, pos, angle, scaleX, scaleY);
			symbol.Transformation = transform;
		}

		/// <summary>
		/// Gets the untransformed reference point.
		/// 
		/// When a symbol is taken from library (via the method getSymbol) the symbol
		/// gets stored with a transformation matrix other than idendity matrix
		/// embedded therein. This embedded transformation has to be reset to identity
		/// when operated e.g. via FitInBox or placeSymbol. First, the transformed
		/// reference point(s) and transformation matrix must be retrieved like so:
		/// <code>
		/// CADDYDATATYPESLib.CADdy2DPosition pos1, pos2, pos3;
		/// symbol.GetTransformedReferencePoints(out pos1, out pos2, out pos3);
		/// symbol.Transformation = calcUntransformationMatrix(pos1, symbol.Transformation);
		/// </code>
		/// </summary>
		/// <returns><b>Ref1</b> the untransformed reference position 1 of the symbol/element</returns>
		internal static CADDYDATATYPESLib.CADdy2DPosition getUntransformedReferencePoint(ICADdyOp2DSymbol symbol) {
			CADdy2DPosition pos1, pos2, pos3;
			// Only the first reference point is used; the other two are read and ignored.
			symbol.GetTransformedReferencePoints (out pos1, out pos2, out pos3);
			return getUntransformedReferencePoint (symbol, pos1);
		}

		internal static CADDYDATATYPESLib.CADdy2DPosition getUntransformedReferencePoint(ICADdyOp2DSymbol symbol, CADdy2DPosition refPos) {
			// The inverse of the current transformation maps a transformed point back into native
			// symbol coordinates.
			CADdy2DTransform t = symbol.Transformation;
			t.Invert ();
			CADdy2DPosition originalReferencePosition = refPos;
			// Example: with a current transformation of translation by (10,5), a refPos of (12,6)
			// becomes (2,1).
			originalReferencePosition.Transform (t);
			return originalReferencePosition;
		}

		/// <summary>
		///     This function gets the transformation of the symbol/element
		/// </summary>
		/// <returns><component><b>A</b></component> the affine 2D transformation of the geometry <component><b>symbol</b></component></returns>
		/// <param name='x'     ><c><b>x</b> = <b>Ref1</b>.X</c> - X-coordinate (arbitrary axis system) of WCS symbol position as defined by user</param>
		/// <param name='y'     ><c><b>y</b> = <b>Ref1</b>.Y</c> - Y-coordinate (arbitrary axis system) of WCS symbol position as defined by user</param>
		/// <param name='angle' ><c>angle = Angle of <b>Ang2</b></c> - angle of WCS symbol position as defined by user in grad (Mathematical Angle)</param>
		/// <param name='scaleX'><c>scaleX = <b>scalex</b></c> - x-scale of WCS symbol position as defined by user</param>
		/// <param name='scaleY'><c>scaleY = <b>scaley</b></c> - y-scale of WCS symbol position as defined by user</param>
		/// <remarks>
		///     <para><c><b>Ref1</b></c> - reference position 1 of the symbol/element, - X,Y definition ruled by the symbol/library responsibility</para>
		///     <para><c><b>Ang2</b></c> - reference angle_f of the symbol/element, - definition ruled by the symbol/library responsibility</para>
		///     <para><c>x = <b>Ref1</b>.X</c> - X-coordinate (arbitrary axis system) of <b>Ref1</b> expressed in the WCS of the sketch</para>
		///     <para><c>y = <b>Ref1</b>.Y</c> - Y-coordinate (arbitrary axis system) of <b>Ref1</b> expressed in the WCS of the sketch</para>
		///     <para><c>angle</c> is expressed in the mathematical angle definition: rotate from <c>scaleX</c>-axis to <c>scaleY</c>-axis</para>
		///     <para><c>scaleX</c> = <b>scalex</b> - x-scale of the element with regard to the given values <c><b>Ref1</b></c> and <c><b>Ang2</b></c>.</para>
		///     <para><c>scaleY</c> = <b>scaley</b> - y-scale of the element with regard to the given values <c><b>Ref1</b></c> and <c><b>Ang2</b></c>.</para>
		///     <para><c><b>A</b></c> is the 2D transformation matrix that transforms the symbol/element from its native definition into the WCS of the sketch.</para>
		/// </remarks>
		internal static CADdy2DTransform getTransform(ICADdyOp2DSymbol symbol, out double x, out double y,
			out double angle, out double scaleX, out double scaleY) {
			// Decomposes the matrix by probing it: the image of the origin gives x and y, and the
			// images of the unit vectors give the scales.
			CADdy2DTransform a = symbol.Transformation;
			CADdy2DPosition pos = CADdy.DataTypesManager.Create2DPosition (0, 0);
			pos.Transform (a);
			x = pos.X;
			y = pos.Y;
			CADdy2DVector vx = CADdy.DataTypesManager.Create2DVector (1, 0);
			// The angle comes only from the image of the X unit vector, in grad (gon); a shear or
			// a mirror in Y does not show up in angle.
			vx.Transform (symbol.Transformation);
			scaleX = vx.Length;
			angle = vx.Angle.Grad;
			CADdy2DVector vy = CADdy.DataTypesManager.Create2DVector (0, 1);
			vy.Transform (symbol.Transformation);
			// scaleY is a length and so is never negative; mirroring is not reported by the sign.
			scaleY = vy.Length;
			return a;
		}

		/// <summary>
		/// This function calculates the transformation <b>A</b> for the element from
		/// parameters <b>Ref1</b>, <b>pos</b>, <b>Ang2</b>, <b>angle</b>,
		/// <b>scalex</b> and <b>scaley</b> according to following rules:
		/// <para><b>Ref1</b> - reference position 1 of the symbol/element, - X and Y definition ruled by the symbol/library responsibility</para>
		/// <para><b>pos</b> - placement position of the reference <b>Ref1</b>, - X and Y definition ruled by sketch application scope</para>
		/// <para><b>Ang2</b> - reference angle_f of the symbol/element, - definition ruled by the symbol/library responsibility</para>
		/// <para><b>angle</b> - placement angle_f of the reference <b>Ang2</b> in sketch application scope</para>
		/// <para><b>scalex</b> - x-scale of the element with regard to the given values <b>Ref1</b> and <b>Ang2</b>.</para>
		/// <para><b>scaley</b> - y-scale of the element with regard to the given values <b>Ref1</b> and <b>Ang2</b>.</para>
		/// <para><b>A</b> - the affine 2D transformation of the element</para>
		/// </summary>
		/// <returns>The place transformation.</returns>
		/// <param name="ref1">Reference1.</param>
		/// <param name="pos">Position.</param>
		/// <param name="angle">Angle.</param>
		/// <param name="scaleX">Scale x.</param>
		/// <param name="scaleY">Scale y.</param>
		internal static CADdy2DTransform calcPlaceTransformation(ICADdy2DPosition ref1, ICADdy2DPosition pos,
			ICADdyAngleRel angle, double scaleX, double scaleY) {
			CADdy2DTransform t = CADdy.DataTypesManager.Create2DTransform();
			// The App* calls are applied in order, each after the previous one, so the first call
			// acts first on a point.
			t.Identity(); // apply innermost first ...

			// Moving Ref1 to the origin first makes scaling and rotation happen about Ref1.
			CADdy2DVector neg = ref1.ConvertTo2DVector();
			neg.Multiply(-1.0);
			t.AppTranslation(neg);
			t.AppScaleX(scaleX);
			t.AppScaleY(scaleY);
			t.AppRotation((CADdyAngleRel)angle);
			// Example: Ref1 (2,1), scale 3 in X and Y, angle 0, pos (10,10): Ref1 lands on (10,10)
			// and the point (3,1) goes to (1,0), then (3,0), then (13,10).
			t.AppTranslation(pos.ConvertTo2DVector());
			return t;
		}

		/// <summary>
		///     This function adapts a symbol/element into a CADdy2DBox
		/// </summary>
		/// <param name='symbol'>
		/// the affine 2D transformation of the geometry <component>symbol</component>
		/// </param>
		/// <param name='box'   >
		/// the values of <b>box</b> are bounding the ractangle to which the symbol
		/// shall be transformed to but also to its boundings.
		/// </param>
		/// <param name='grad'  >
		/// <component><b>Ang2</b></component> - rotational angle (mathematical
		/// neg. (math. pos.) angle in Grad - unit symbol 'gon')
		/// </param>
		/// <param name='adapt' >
		/// <component><b>adj scale &amp; no geo change</b></component> - adjust the scale so that:
		/// <c>adapt = true</c> - the symbol/element will fill up the rectangle <b>box</b> except
		/// it doesn't exceed a factor of <c>max</c>;
		/// <c>adapt = false</c> - the symbol/element is scaled to fill up the rectangle <b>box</b>
		/// </param>
		/// <param name='min'   >
		/// <component><b>min</b></component> - minimum factor to resize the symbol/element
		/// </param>
		/// <param name='max'   >
		/// <component><b>max</b></component> - maximum factor to resize the symbol/element
		/// </param>
		/// <remarks>
		///     <para><c><b>Ang2</b></c> - reference angle_f of the symbol/element geometry, - definition ruled by the symbol/library responsibility</para>
		///     <para><c><b>A</b></c> is the 2D transformation matrix that transforms the symbol/element from its native definition into the WCS of the sketch.</para>
		/// </remarks>
		internal static void FitInBox(ICADdyOp2DSymbol symbol, CADdy2DBox box, double grad, double scaleX,
			double scaleY, bool adapt, double min, double max) {
			CADdy2DPosition pos; // position to place center of symbol in
			// Centre of the target box; the symbol is first placed with Ref1 here, then re-centred
			// below.
			pos = CADdy.DataTypesManager.Create2DPosition(0.5 * (box.dLowX + box.dHighX), 0.5 * (box.dLowY + box.dHighY));
			ICADdyAngleRel angle =  CADdy.DataTypesManager.CreateAngleRel(grad);
			placeSymbol(symbol, pos, angle, scaleX, scaleY);

			CADDYMODELLib.ICADdyOp2DElement ikOp2DElement = (CADDYMODELLib.ICADdyOp2DElement)symbol;
			// Centre of the placed symbol's own bounding box, which need not coincide with Ref1.
			double x = 0.5 * ( ikOp2DElement.Box2D.dLowX + ikOp2DElement.Box2D.dHighX);
			double y = 0.5 * ( ikOp2DElement.Box2D.dLowY + ikOp2DElement.Box2D.dHighY);
			CADdy2DTransform transform = CADdy.DataTypesManager.Create2DTransform();

			CADdy2DVector trans = CADdy.DataTypesManager.Create2DVector (-x, -y);
			// Moving the box centre to the origin makes the following scale act about the symbol's
			// visual centre.
			transform.AppTranslation (trans);

			double ysize = box.dHighY - box.dLowY;
			double xsize = box.dHighX - box.dLowX;
			double symXsize = ikOp2DElement.Box2D.dHighX - ikOp2DElement.Box2D.dLowX;
			double symYsize = ikOp2DElement.Box2D.dHighY - ikOp2DElement.Box2D.dLowY;
			// The floor of 0.0001 times the box size keeps a flat symbol from dividing by zero; a
			// zero-height symbol then gets a Y factor of 10000. A zero-size box still gives 0/0,
			// which is NaN.
			double yScale = ysize / System.Math.Max(symYsize, 0.0001 * ysize);
			double xScale = xsize / System.Math.Max(symXsize, 0.0001 * xsize);
			// The smaller factor keeps the whole symbol inside the box. Example: box 100 x 50,
			// symbol 20 x 20: yScale 2.5, xScale 5, so 2.5.
			double myScale = System.Math.Min(yScale, xScale); // smaller scale appropriate
			// With adapt the fill factor is replaced: at or below 1/max it is multiplied by max,
			// at or above 1/min by min, and otherwise the symbol keeps its size. Example with min
			// 0.5 and max 2: a fill factor of 2.5 is at least 2, so it becomes 1.25.
			if (adapt)
			{
				if (myScale <= (1.0 / max))
					myScale *= max;
				else if (myScale >= (1.0 / min))
					myScale *= min;
				else
					myScale = 1;
			}
			transform.AppScale(myScale);

			CADdy2DVector posV = pos.ConvertTo2DVector ();

			// Moves the scaled symbol so its bounding-box centre lands on the box centre.
			transform.AppTranslation (posV);
			// Modify applies on top of the transformation set by placeSymbol.
			ikOp2DElement.Modify (transform);
		}
	}
}

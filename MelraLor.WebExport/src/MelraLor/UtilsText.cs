using System;
using System.Collections.Generic;
using System.Linq;
using CADDYMODELLib;
using CADDYDATATYPESLib;
using CADDYFRAMELib;

namespace MelraLor
{
    /// <summary>
    /// Static helpers for text styles and text elements; the style with the empty internal name is
    /// shown to users as the default style name.
    /// </summary>
    class UtilsText
    {
		/// <summary>
		///  get the names of all available text styles
		/// </summary>
		/// <returns>List of string. Name of Text Styles</returns>
		internal static List<string> GetTextStyles()
        {
			CADDYFRAMELib.ICADdyOptionsPool opPool = CADdy.FrameManager.OptionsPools.Find ("XParaTxtStyle"); //"XText", "XDimLinText", "XDimAngText", "XDimRadText"
			CADDYFRAMELib.ICADdyOptions options = opPool.Current;
			string currentStyle = options.Name;

			int count = opPool.Count;
			string[] names = new string[count];

			for (int i = 0; i < count; i++) {
				// The options pool is indexed from 1, hence i + 1 for a zero-based array.
				options = opPool [i + 1];
				// Names are returned in their friendly form, so an empty internal name appears as
				// the default style name.
				names [i] = FriendlyStyleName (options.Name);
			}
			return names.ToList();
        }

		internal static string InternalStyleName(string styleName) {
			// Reverse of FriendlyStyleName: the default style name maps back to the empty internal
			// name.
			if (styleName.Equals (defaultStyleName))
				return "";
			else
				return styleName;
		}

		internal static string FriendlyStyleName(string styleName) {
			if (styleName == "")
				return defaultStyleName;
			else
				return styleName;
		}

        /// <summary>
        /// Get the current text style
        /// </summary>
        /// <returns>String- Current Text Style</returns>
        internal static string GetCurrentTextStyle()
        {
            CADDYFRAMELib.ICADdyOptionsPool opPool = CADdy.FrameManager.OptionsPools.Find("XParaTxtStyle"); //"XText", "XDimLinText", "XDimAngText", "XDimRadText"
            CADDYFRAMELib.ICADdyOptions options = opPool.Current;
            // The round trip normalises the name to its internal form, so the default style comes
            // back as an empty string.
            return InternalStyleName(FriendlyStyleName(options.Name));
        }

		/// <summary>
		/// Searchs the text style in the avaliable list of styles.
		/// </summary>
		/// <returns>The text style found.</returns>
		/// <param name="style">Text Style.</param>
		internal static string SearchTextStyle(String style) {
			bool flag = false;
			List<string> lsStyles = UtilsText.GetTextStyles();
			foreach (string item in lsStyles) {
				// Compares against friendly names, so the default style must be passed by its
				// friendly name to be found.
				if (item.Equals(style.ToString()))
					flag = true;
			}
			// Any name not in the pool, including when the pool is empty, falls back to the
			// default style name.
			if(!flag)
				style = defaultStyleName;
			return style;
		}

		/// <summary>
		/// Creates a text using current CADdy text options which can be
		/// modified by method "ModifyText".
		/// In addition to standard measure together with the current
		/// text options taken into account, there is a correction factor
		/// scaling height, width, distance and line distance of the text.
		/// </summary>
		/// <returns>The text.</returns>
		/// <param name="text">Text.</param>
		/// <param name="styleName">Style.</param>
		/// <param name="factor">Factor.</param>
		internal static ICADdyOp2DText CreateText(string text, string styleName, double factor)
		{
			// The friendly default name is turned into the empty internal name before the options
			// are looked up.
			styleName = InternalStyleName (styleName);

			CADdy2DPosition pos = CADdy.DataTypesManager.Create2DPosition(0, 0);
			CADdyAngle direction = CADdy.DataTypesManager.CreateAngle(0);
			CADdyOpTextStyle optextStyle = CADdy.Factory2D.CreateOpTextStyleFromTextOptions(styleName);
			// A factor within CADdy.MinDist of 1 leaves the style untouched, so repeated calls
			// with 1 cause no rounding drift.
			if (System.Math.Abs (factor - 1.0) > CADdy.MinDist) {
				optextStyle.Height *= factor;
				optextStyle.Width *= factor;
				optextStyle.Distance *= factor;

				optextStyle.LineDistance *= factor;
			}

			CADdyOpFont opFont = CADdy.ModelManager.OpFontManager.FontFromTextOptions(styleName);
			CADdyOp2DText opText = CADdy.Factory2D.CreateOp2DText(pos, direction, text, optextStyle);
			opText.Font = opFont;
			return opText;
		}

		/// <summary>
		/// fixed hight and width, that can be controlled via symbol scaling
		/// See method "CreateText(string text, string style, double factor)" as well.
		/// </summary>
		/// <returns>The text.</returns>
		/// <param name="text">Text.</param>
		/// <param name="styleName">Style.</param>
		/// <param name="factor">Factor.</param>
		/// <param name="height">Height.</param>
		internal static ICADdyOp2DText CreateText(string text, string styleName,double factor, double height)
		{
			styleName = InternalStyleName (styleName);

			CADdy2DPosition pos = CADdy.DataTypesManager.Create2DPosition(0, 0); 
			CADdyAngle direction = CADdy.DataTypesManager.CreateAngle(0);
			CADdyOpTextStyle optextStyle = CADdy.Factory2D.CreateOpTextStyleFromTextOptions(styleName);
			// Height and width from the options are overwritten; width is a third of height, for
			// example height 3 gives width 1, before the factor is applied.
			optextStyle.Height = height;
			optextStyle.Width = height / 3.0;
			if (System.Math.Abs (factor - 1.0) > CADdy.MinDist) {
				optextStyle.Height *= factor;
				optextStyle.Width *= factor;
				optextStyle.Distance *= factor;
				optextStyle.LineDistance *= factor;
			}

			CADdyOpFont opFont = CADdy.ModelManager.OpFontManager.FontFromTextOptions(styleName);

			CADdyOp2DText opText = CADdy.Factory2D.CreateOp2DText(pos, direction, text, optextStyle);
			opText.Font = opFont;
			return opText;
		}

		/// <summary>
		/// Scales the text style of an existing text by the given factor.
		/// </summary>
		/// <param name="opText">Op text.</param>
		/// <param name="factor">Factor.</param>
		internal static void ModifyText(ICADdyOp2DText opText, double factor)
		{
			// The style is taken, scaled and assigned back so the change reaches the text element.
			CADdyOpTextStyle optextStyle = opText.TextStyle;
			if (System.Math.Abs (factor - 1.0) > CADdy.MinDist) {
				optextStyle.Height *= factor;
				optextStyle.Width *= factor;
				optextStyle.Distance *= factor;
				optextStyle.LineDistance *= factor;
			}
			opText.TextStyle = optextStyle;
		}

		internal static void PlaceText(ICADdyOp2DText opText, CADdy2DPosition pos, tagTEXTJUSTIFICATION hori,tagTEXTBASE vert)
        {
			CADdyOpTextStyle style = opText.TextStyle;
            // Values outside the three listed cases leave the horizontal justification as it is.
            switch (hori)
            {
                case tagTEXTJUSTIFICATION.TEXTJUSTIFICATION_LEFT:
					style.JustifyLeft = 1;
                    break;
                case tagTEXTJUSTIFICATION.TEXTJUSTIFICATION_CENTER:
					style.JustifyCenter = 1;
                    break;
                case tagTEXTJUSTIFICATION.TEXTJUSTIFICATION_RIGHT:
					style.JustifyRight = 1;
                    break;
            }
            // Values outside the three listed cases leave the vertical base as it is.
            switch (vert)
            {
                case tagTEXTBASE.TEXTBASE_BOTTOM:
					style.BaseBottom = 1;
                    break;
                case tagTEXTBASE.TEXTBASE_CENTER:
					style.BaseCenter = 1;
                    break;
                case tagTEXTBASE.TEXTBASE_TOP:
					style.BaseTop = 1;
                    break;
            }
            // The style is written back before the position, so the new justification applies to
            // the given point.
            opText.TextStyle = style;
            opText.Position = pos;
        }

        /// <summary>
        /// read the values of the CADdy text options of the given style,
        /// or of the current style if the given one is not found.
        /// </summary>
        /// <param name="styleName">Style name.</param>
        private void RetrieveTextOptions(string styleName)
        {
			styleName = InternalStyleName (styleName);
			CADDYFRAMELib.ICADdyOptionsPool opPool = CADdy.FrameManager.OptionsPools.Find("XParaTxtStyle");
            // A name not found in the pool falls back to the current style.
            CADDYFRAMELib.ICADdyOptions myOption = opPool.Find(styleName);
            if (myOption == null)
                myOption = opPool.Current;

            CADDYMODELLib.ICADdyObject obj = myOption as CADDYMODELLib.ICADdyObject;
            object angle = obj["Angle"];
            object angleShearItalic = obj["AngleShearItalic"];
            object dHeight = obj["dHeight"];
            object dWidth = obj["dWidth"];
            object dDistance = obj["dDistance"];
            object dLineDistance = obj["dLineDistance"];
            object dBoxExtend = obj["dBoxExtend"];
            object eStyle = obj["eStyle"];
            object eJustify = obj["eJustify"];
            object eBase = obj["eBase"];
            object eScore = obj["eScore"];
            object eFlags = obj["eFlags"];
            object eMirror = obj["eMirror"];
        }

		/// <summary>
		/// Friendly name shown for the style whose internal name is empty.
		/// </summary>
		private static string defaultStyleName = "Standardstil";
    }
}

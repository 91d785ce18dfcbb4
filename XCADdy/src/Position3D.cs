/*
 * Value type for a point in 3D with mutable public coordinates. Points combine with Vector3D:
 * point plus or minus vector gives a point, point minus point gives a vector, and a scalar scales
 * the point about the origin. It also converts to the CADdy 3D position and vector types through
 * CADdy.DataTypesManager, and it formats itself with en-US number formatting.
 */
using System;
using System.Windows.Forms;
using System.Globalization;

using MelraLor;

using CADDYFRAMELib;
using CADDYMODELLib;
using CADDYDATATYPESLib;
using System.Dynamic;

namespace XCADdy
{
    /// <summary>
    /// Database Position in 3D context
    /// </summary>
    public struct Position3D
     {
        /// <summary>
        /// The fields are public, so they and the X/Y/Z properties change the same storage. Being a
        /// struct, each assignment copies all three values.
        /// </summary>
        public double _dX;
        public double _dY;
        public double _dZ;

        /// <summary>
        /// Constructor for Position3D
        /// </summary>
        /// <param name="dX">X value </param>
        /// <param name="dY">Y value</param>
        /// <param name="dZ">Z value</param>
        public Position3D(double dX, double dY, double dZ)
        { _dX = dX; _dY = dY; _dZ = dZ; }

        /// <summary>
        /// X property
        /// </summary>
        public double X
        {
            set { _dX = value; } get { return _dX; }
        }

        /// <summary>
        /// Y property
        /// </summary>
        public double Y
        {
            set { _dY = value; } get { return _dY; }
        }

        /// <summary>
        /// Z property
        /// </summary>
        public double Z
        {
            set { _dZ = value; } get { return _dZ; }
        }

        public override string ToString()
        {
            // en-US keeps the decimal point independent of the current culture, e.g. (2.5, 0, 0)
            // prints as "[ 2.5, 0, 0 ]".
            CultureInfo provider = CultureInfo.CreateSpecificCulture("en-US");
            return "[ " + _dX.ToString(provider) + ", " + _dY.ToString(provider) + ", " + _dZ.ToString(provider) + " ]";
        }


        public static Position3D operator +(Position3D sPos, Vector3D sVec)
        { return new Position3D(sPos.X + sVec.X, sPos.Y + sVec.Y, sPos.Z + sVec.Z); }


        /// <summary>
        /// Same result as the other operand order, so point + vector and vector + point are
        /// interchangeable.
        /// </summary>
        public static Position3D operator +(Vector3D sVec, Position3D sPos)
        { return new Position3D(sVec.X + sPos.X, sVec.Y + sPos.Y, sVec.Z + sPos.Z); }


        public static Position3D operator -(Position3D sPos, Vector3D sVec)
        { return new Position3D(sPos.X - sVec.X, sPos.Y - sVec.Y, sPos.Z - sVec.Z); }

        /// <summary>
        /// Two points give the vector from sPos2 to sPos1, e.g. (2.5,0,0) − (0,1.5,2) =
        /// (2.5,−1.5,−2).
        /// </summary>
        public static Vector3D operator -(Position3D sPos1, Position3D sPos2)
        { return new Vector3D(sPos1.X - sPos2.X, sPos1.Y - sPos2.Y, sPos1.Z - sPos2.Z); }


        /// <summary>
        /// Convert Position to CADDYDATATYPESLib vector
        /// </summary>
        /// <returns>CADdy vector object</returns>
        public CADdy3DVector sCADdy3DVector()
        {
            // The coordinates are passed unchanged, so the vector is the point's offset from the
            // origin.
            return CADdy.DataTypesManager.Create3DVector(_dX, _dY, _dZ);

        }
        /// <summary>
        /// Convert Position to CADDYDATATYPESLib position
        /// </summary>
        /// <returns>CADdy vector object </returns>
        public CADdy3DPosition sCADdy3DPosition()
        {
            return CADdy.DataTypesManager.Create3DPosition(_dX, _dY, _dZ);

        }

        /// <summary>
        /// Scales about the origin, e.g. (0,1.5,2) * 2.0 = (0,3,4).
        /// </summary>
        public static Position3D operator *(Position3D sPos, double d)
        { return new Position3D(d * sPos._dX, d * sPos._dY, d * sPos._dZ); }


        public static Position3D operator *(double d, Position3D sPos)
        { return new Position3D(d * sPos._dX, d * sPos._dY, d * sPos._dZ); }


        /// <summary>
        /// Prints sample results to the console, e.g. sPos1 + sVec1 = [ 3, 0, 1 ] and sVec2 + sPos2
        /// = [ 0, 2, 2 ].
        /// </summary>
        public static void ModulTest()
        {
            Vector3D sVec1 = new Vector3D(0.5, 0.0, 1.0);
            Vector3D sVec2 = new Vector3D(0.0, 0.5, 0.0);

            Position3D sPos1 = new Position3D(2.5, 0.0, 0.0);
            Position3D sPos2 = new Position3D(0.0, 1.5, 2.0);

            Console.WriteLine("sPos1 : {0}", sPos1);
            Console.WriteLine("sPos2 : {0}", sPos2);

            Console.WriteLine("sPos1 + sVec1 : {0}", sPos1 + sVec1);
            Console.WriteLine("sVec2 + sPos2 : {0}", sVec2 + sPos2);

            Console.WriteLine("sPos1 * 2.0: {0}", sPos1 * 2.0);
            Console.WriteLine("2.0 * sPos2: {0}", 2.0 * sPos2);
        }
    }
}

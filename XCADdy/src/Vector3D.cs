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
    /// 3D Vector object for position in 3D context
    /// </summary>
    public struct Vector3D 
    {
        /// <summary>
        /// Value type: setting Length or a component changes only this copy.
        /// </summary>
        public double _dX;
        public double _dY;
        public double _dZ;

        /// <summary>
        /// Constructor of Vector3D object
        /// </summary>
        /// <param name="dX">X value </param>
        /// <param name="dY">Y value </param>
        /// <param name="dZ">Z value</param>
        public Vector3D(double dX, double dY, double dZ)
        {
            _dX = dX;
            _dY = dY;
            _dZ = dZ;
        }

        /// <summary>
        /// X value read and write
        /// </summary>
        public double X
        { set { _dX = value; } get { return _dX; } 
        }
        /// <summary>
        /// Y value read and write
        /// </summary>
        public double Y
        { set { _dY = value; } get { return _dY; } 
        }
        /// <summary>
        /// Z value read and write
        /// </summary>
        public double Z
        { set { _dZ = value; } get { return _dZ; } 
        }

        /// <summary>
        /// Setting Length keeps the direction and rescales, e.g. (3, 0, 4) with Length = 10 becomes
        /// (6, 0, 8).
        /// </summary>
        public double Length
        {
            set
            {
                double dLength = this.Length;
                // A zero vector has no direction, so the new length is put along the X axis
                // instead of dividing by zero.
                if (dLength > 0.0)
                {
                    _dX = (_dX / dLength) * value;
                    _dY = (_dY / dLength) * value;
                    _dZ = (_dZ / dLength) * value;
                }
                else
                {
                    _dX = value;
                    _dY = 0.0;
                    _dZ = 0.0;
                }
            }
            // Euclidean norm, e.g. (1, 2, 2) has length 3.
            get { return Math.Sqrt(_dX * _dX + _dY * _dY + _dZ * _dZ); }
        }

        /// <summary>
        /// Always uses en-US formatting, so the numbers use '.' as the decimal separator.
        /// </summary>
        public override string ToString()
        {
            CultureInfo provider = CultureInfo.CreateSpecificCulture("en-US");
            return "[ " + _dX.ToString(provider) + ", " + _dY.ToString(provider) + ", " + _dZ.ToString(provider) + " ]";
        }

        /// <summary>
        /// Add 2 vectors
        /// </summary>
        /// <param name="sVec1">Vector no 1</param>
        /// <param name="sVec2">Vector no 2</param>
        /// <returns>Sum vector</returns>
        public static Vector3D operator +(Vector3D sVec1, Vector3D sVec2)
        {
            return new Vector3D(sVec1.X + sVec2.X, sVec1.Y + sVec2.Y, sVec1.Z + sVec2.Z);
        }

        /// <summary>
        /// Subtract 2 vectors
        /// </summary>
        /// <param name="sVec1">Vector no 1</param>
        /// <param name="sVec2">Vector no 2</param>
        /// <returns>Difference vector</returns>
        public static Vector3D operator -(Vector3D sVec1, Vector3D sVec2)
        {
            return new Vector3D(sVec1.X - sVec2.X, sVec1.Y - sVec2.Y, sVec1.Z - sVec2.Z);
        }

        /// <summary>
        /// Convert 3D vector to CADdy vector object
        /// </summary>
        /// <returns>New CADdy Vector</returns>
        public CADdy3DVector sCADdy3DVector()
        {
            return CADdy.DataTypesManager.Create3DVector(_dX, _dY, _dZ);
        }

        #region scaling and scalar /vectorial product

        /// <summary>
        /// Factor multiply with vector
        /// </summary>
        /// <param name="sVec">Vector</param>
        /// <param name="d">Factor</param>
        /// <returns></returns>
        public static Vector3D operator *(Vector3D sVec, double d)
        {
            return new Vector3D(d * sVec._dX, d * sVec._dY, d * sVec._dZ);
        }

        /// <summary>
        /// Vector multiply with factor
        /// </summary>
        /// <param name="d">Factor</param>
        /// <param name="sVec">Vector</param>
        /// <returns></returns>
        public static Vector3D operator *(double d, Vector3D sVec)
        {
            return new Vector3D(d * sVec._dX, d * sVec._dY, d * sVec._dZ);
        }

        /// <summary>
        ///  Scalar product 
        /// </summary>
        /// <param name="sVec1">Vector 1</param>
        /// <param name="sVec2">Vector 2</param>
        /// <returns></returns>
        public static double operator *(Vector3D sVec1, Vector3D sVec2)
        {
            return ScalarProduct(sVec1, sVec2);
        }

        /// <summary>
        /// Scalar product 
        /// </summary>
        /// <param name="sVec1">Vector 1</param>
        /// <param name="sVec2">Vector 2</param>
        /// <returns></returns>
        public static double ScalarProduct(Vector3D sVec1, Vector3D sVec2)
        {
            // The order of the operands does not change the result.
            return (sVec1._dX * sVec2._dX) + (sVec1._dY * sVec2._dY) + (sVec1._dZ * sVec2._dZ);
        }
        #endregion

        #region cross product
        /// <summary>
        /// Cross product
        /// </summary>
        /// <param name="sVec1">Vector 1</param>
        /// <param name="sVec2">Vector 2</param>
        /// <returns></returns>
        public static Vector3D operator %(Vector3D sVec1, Vector3D sVec2)
        {
            return CrossProduct(sVec1, sVec2);
        }

        /// <summary>
        /// Right-handed cross product: (1, 0, 0) x (0, 1, 0) = (0, 0, 1), perpendicular to both
        /// inputs.
        /// </summary>
        public static Vector3D CrossProduct(Vector3D sVec1, Vector3D sVec2)
        {
            return new Vector3D(sVec1._dY * sVec2._dZ - sVec1._dZ * sVec2._dY, sVec1._dZ * sVec2._dX - sVec1._dX * sVec2._dZ, 
                                  sVec1._dX * sVec2._dY - sVec1._dY * sVec2._dX);
        }

        #endregion

        /// <summary>
        /// Prints results for visual checking; sVec1 % sVec2 and sVec2 % sVec1 should come out with
        /// opposite signs.
        /// </summary>
        public static void ModulTest()
        {
            CultureInfo provider = CultureInfo.CreateSpecificCulture("en-US");

            Vector3D sVec1 = new Vector3D(1.5, 0.0, 0.0);
            Vector3D sVec2 = new Vector3D(0.0, 2.5, 1.0);

            Vector3D sVec3 = sVec1 + sVec2;

            Console.WriteLine("sVec1 : {0}", sVec1);
            Console.WriteLine("sVec2 : {0}", sVec2);
            Console.WriteLine("sVec3 : {0}", sVec3);

            Console.WriteLine("sVec1 * 2.0: {0}", sVec1 * 2.0);
            Console.WriteLine("2.0 * sVec2: {0}", 2.0 * sVec2);

            Console.WriteLine("sVec1 + sVec2: {0}", sVec1 + sVec2);
            Console.WriteLine("sVec1 - sVec2: {0}", sVec1 - sVec2);
            Console.WriteLine("sVec1 - sVec2: {0}", sVec1 - sVec2);
            Console.WriteLine("sVec1 * sVec2: {0}", (sVec1 * sVec2).ToString(provider));

            Console.WriteLine("sVec1 % sVec2: {0}", sVec1 % sVec2);
            Console.WriteLine("sVec2 % sVec1: {0}", sVec2 % sVec1);

            Console.WriteLine("sVec1 * sVec3: {0}", (sVec1 * sVec3).ToString(provider));
            Console.WriteLine("sVec1 % sVec3: {0}", sVec1 % sVec3);
        }
    }
}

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
    /// CADdy Vector Object for positions in 2D context
    /// </summary>
    public struct Vector2D 
    {
        /// <summary>
        /// Value type with public fields; the setters of Length and Grad change only this copy.
        /// </summary>
        public double _dX;
        public double _dY;

        /// <summary>
        /// Constructor for Vector2D object
        /// </summary>
        /// <param name="dX">X value </param>
        /// <param name="dY">Y value</param>
        public Vector2D(double dX, double dY)
        { _dX = dX; _dY = dY; }

        /// <summary>
        /// Constructor of polar Vector2D object
        /// </summary>
        /// <param name="dLen">Lenght </param>
        /// <param name="dAng">Angle to X in degree</param>
        public static Vector2D CreatePolar(double dLen, double dAng)
        {
            double dX = dLen * Math.Cos(dAng / 180.0 * Math.PI);
            double dY = dLen * Math.Sin(dAng / 180.0 * Math.PI);

            return new Vector2D(dX, dY);
        }

        /// <summary>
        ///  Read / Write X - value
        /// </summary>
        public double X
        { set { _dX = value; } get { return _dX; } 
        }
        /// <summary>
        /// Read / Write Y-Value
        /// </summary>
        public double Y
        { set { _dY = value; } get { return _dY; } 
        }

        /// <summary>
        /// Keeps the direction while scaling, e.g. (3, 4) with Length = 10 becomes (6, 8).
        /// </summary>
        public double Length
        {
            set
            {
                double dLength = Length;
                // A zero vector has no direction, so it becomes (value, 0), along +X.
                if (dLength > 0.0)
                {
                    _dX = (_dX / dLength) * value;
                    _dY = (_dY / dLength) * value;
                }
                else
                { _dX = value; _dY = 0.0; }
            }
            get { return Math.Sqrt(_dX * _dX + _dY * _dY); }
        }

        /// <summary>
        /// The direction angle in degrees; setting it keeps the length and rotates the vector.
        /// </summary>
        public double Grad
        {
            set
            {
                // The length is read before X and Y are overwritten, because afterwards it could
                // no longer be recovered.
                double dLength = Length;
                _dX = Math.Cos(Math.PI * value / 180.0) * dLength;
                _dY = Math.Sin(Math.PI * value / 180.0) * dLength;
            }
            get
            {
                // Atan2 gives a range of -180 to 180, e.g. (0, -1) gives -90 and (0, 0) gives 0.
                return 180.0 * Math.Atan2(_dY, _dX) / Math.PI;
            }
        }

        /// <summary>
        /// Uses en-US formatting, so the decimal separator is '.'.
        /// </summary>
        public override string ToString()
        {
            CultureInfo provider = CultureInfo.CreateSpecificCulture("en-US");
            return "[ " + _dX.ToString(provider) + ", " + _dY.ToString(provider) + " ]";
        }

        /// <summary>
        /// Add 2 Vectors
        /// </summary>
        /// <param name="sVec1">Vector 1</param>
        /// <param name="sVec2">Vector 2</param>
        /// <returns></returns>
        public static Vector2D operator +(Vector2D sVec1, Vector2D sVec2)
        {
            return new Vector2D(sVec1.X + sVec2.X, sVec1.Y + sVec2.Y);
        }

        /// <summary>
        /// Subtract 2 Vectors
        /// </summary>
        /// <param name="sVec1">Vector no 1</param>
        /// <param name="sVec2">Lector no 2</param>
        /// <returns></returns>
        public static Vector2D operator -(Vector2D sVec1, Vector2D sVec2)
        {
            return new Vector2D(sVec1.X - sVec2.X, sVec1.Y - sVec2.Y);
        }


        /// <summary>
        /// Converts Vector2D to CADdy2DVector
        /// </summary>
        /// <returns>CADdy2DVector</returns>
        public CADdy2DVector sCADdy2DVector()
        {
            return CADdy.DataTypesManager.Create2DVector(_dX, _dY);
        }

        #region scaling and scalar product

        /// <summary>
        /// Operator for scaling vector
        /// </summary>
        /// <param name="sVec">Vector to be scaled</param>
        /// <param name="d">Scalar for scaling</param>
        /// <returns></returns>
        public static Vector2D operator *(Vector2D sVec, double d)
        {
            return new Vector2D(d * sVec._dX, d * sVec._dY);
        }

        /// <summary>
        /// Operator for scaling vector
        /// </summary>
        /// <param name="d">Scalar for scaling</param>
        /// <param name="sVec">Vector to be scaled</param>
        /// <returns></returns>
        public static Vector2D operator *(double d, Vector2D sVec)
        {
            return new Vector2D(d * sVec._dX, d * sVec._dY);
        }

        /// <summary>
        /// Operator for scalar product
        /// </summary>
        /// <param name="sVec1">Vector 1</param>
        /// <param name="sVec2">Vector 2</param>
        /// <returns></returns>
        public static double  operator *(Vector2D sVec1, Vector2D sVec2)
        {
            return ScalarProduct(sVec1, sVec2);
        }

        /// <summary>
        /// Scalar product of 2 Vectors
        /// </summary>
        /// <param name="sVec1">Vector 1</param>
        /// <param name="sVec2">Vector 2</param>
        /// <returns></returns>
        public static double ScalarProduct(Vector2D sVec1, Vector2D sVec2)
        {
            return sVec1._dX * sVec2._dX + sVec1._dY * sVec2._dY;
        }
        #endregion

        #region cross product

        /// <summary>
        /// Operator for product of 2 Vectors
        /// </summary>
        /// <param name="sVec1">Vector no 1</param>
        /// <param name="sVec2">Vector no 2</param>
        /// <returns></returns>
        public static double  operator %(Vector2D sVec1, Vector2D sVec2)
        {
            return CrossProduct(sVec1, sVec2);
        }

        /// <summary>
        /// Cross product of 2 Vectors
        /// </summary>
        /// <param name="sVec1">Vector no 1</param>
        /// <param name="sVec2">Vector no 2</param>
        /// <returns></returns>
        public static double CrossProduct(Vector2D sVec1, Vector2D sVec2)
        {
            // Positive when sVec2 lies counterclockwise from sVec1, negative when clockwise, zero
            // when parallel; e.g. (1, 0) % (0, 1) = 1.
            return sVec1._dX * sVec2._dY - sVec1._dY * sVec2._dX;
        }

        #endregion

        /// <summary>
        /// Prints results; the two cross products should differ only in sign.
        /// </summary>
        public static void ModulTest()
        {
            CultureInfo provider = CultureInfo.CreateSpecificCulture("en-US");

            Vector2D sVec1 = new Vector2D(1.5, 0.0);
            Vector2D sVec2 = new Vector2D(0.0, 2.5);

            Vector2D sVec3 = sVec1 + sVec2;

            Console.WriteLine("sVec1 : {0}", sVec1);
            Console.WriteLine("sVec2 : {0}", sVec2);
            Console.WriteLine("sVec3 : {0}", sVec3);

            Console.WriteLine("sVec1 * 2.0: {0}", sVec1 * 2.0);
            Console.WriteLine("2.0 * sVec2: {0}", 2.0 * sVec2);

            Console.WriteLine("sVec1 + sVec2: {0}", sVec1 + sVec2);
            Console.WriteLine("sVec1 - sVec2: {0}", sVec1 - sVec2);
            Console.WriteLine("sVec1 - sVec2: {0}", sVec1 - sVec2);
            Console.WriteLine("sVec1 * sVec2: {0}", (sVec1 * sVec2).ToString(provider));

            Console.WriteLine("sVec1 % sVec2: {0}", (sVec1 % sVec2).ToString(provider));
            Console.WriteLine("sVec2 % sVec1: {0}", (sVec2 % sVec1).ToString(provider));

            Console.WriteLine("sVec1 * sVec3: {0}", (sVec1 * sVec3).ToString(provider));
            Console.WriteLine("sVec1 % sVec3: {0}", (sVec1 % sVec3).ToString(provider));
        }

    }
}

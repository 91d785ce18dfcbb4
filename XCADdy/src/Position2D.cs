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
    /// CADdy position structure in 2D context
    /// </summary>
    public struct Position2D
    {
        /// <summary>
        /// Public fields and properties give the same access; the struct is copied on assignment.
        /// </summary>
        public double _dX;
        public double _dY;

        /// <summary>
        /// Constructor for Position2D
        /// </summary>
        /// <param name="dX">X value of position</param>
        /// <param name="dY">Y value of position</param>
        public Position2D(double dX, double dY)
        { _dX = dX; _dY = dY; }


        /// <summary>
        /// Function for creating Position2D out of polar coordinateds
        /// </summary>
        /// <param name="dLen">Length of polar coordinate</param>
        /// <param name="dAng">Angle to x in degrees of polar coordinate</param>
        /// <returns></returns>
        public static Position2D CreatePolar(double dLen, double dAng)
        {
            // Degrees are converted to radians, e.g. CreatePolar(2, 90) gives roughly (0, 2), with
            // a tiny X from rounding.
            double dX = dLen * Math.Cos(dAng / 180.0 * Math.PI);
            double dY = dLen * Math.Sin(dAng / 180.0 * Math.PI);

            return new Position2D(dX, dY);
        }

        /// <summary>
        /// Function for adding Position2D and Vector2D
        /// </summary>
        /// <param name="sPos">Position2D</param>
        /// <param name="sVec">Vector2D</param>
        /// <returns>New Position2D as sum of Position2D and Vector2D</returns>
        public static Position2D operator +(Position2D sPos, Vector2D sVec)
        { return new Position2D(sPos.X + sVec.X, sPos.Y + sVec.Y); }

        /// <summary>
        /// Gives the same result as position + vector, so the operand order does not matter.
        /// </summary>
        public static Position2D operator +(Vector2D sVec, Position2D sPos)
        {
            return new Position2D(sVec.X + sPos.X, sVec.Y + sPos.Y);
        }


        /// <summary>
        /// Funktion für Subtraction von sVec von sPos
        /// Gibt neue Position zurueck
        /// </summary>
        /// <param name="sPos">Position 2D</param>
        /// <param name="sVec">Vector 2D</param>
        /// <returns>New Position2D as difference of Position2D and Vector2D</returns>
        public static Position2D operator -(Position2D sPos, Vector2D sVec)
        { return new Position2D(sPos.X - sVec.X, sPos.Y - sVec.Y); }


        /// <summary>
        /// Funktion fuer Differenz von zwei Positionen ergibt einen Vector
        /// </summary>
        /// <param name="sPos1">Position2D </param>
        /// <param name="sPos2">Position 2D</param>
        /// <returns>New Vector 2D as difference between 2 Positions</returns>
        public static Vector2D operator -(Position2D sPos1, Position2D sPos2)
        { return new Vector2D(sPos1.X - sPos2.X, sPos1.Y - sPos2.Y); }


        /// <summary>
        /// Lesen / Schreiben von X-Wert
        /// </summary>
        public double X
        {
            set { _dX = value; }
            get { return _dX; }
        }
        /// <summary>
        /// Lesen / Schreiben von Y-Wert
        /// </summary>
        public double Y
        {
            set { _dY = value; }
            get { return _dY; }
        }

        /// <summary>
        /// ToString Funktion für Position2D
        /// </summary>
        /// <returns>String repräsentation of Position 2D Class</returns>
        public override string ToString()
        {
            // Formatting is culture independent, so output such as "[ 2.5, 0 ]" always uses a
            // decimal point.
            CultureInfo provider = CultureInfo.CreateSpecificCulture("en-US");
            return "[ " + _dX.ToString(provider) + ", " + _dY.ToString(provider) + " ]";
        }

        #region Functions using CADdyData.dll

        /// <summary>
        /// Converts Position2D to CADdy2DVector
        /// </summary>
        /// <returns>CADdy2DVector created out of Position2D</returns>
        public CADdy2DVector sCADdy2DVector()
        {
            return CADdy.DataTypesManager.Create2DVector(_dX, _dY);
        }
        /// <summary>
        /// Converts Position2D to CADdy2DPosition
        /// </summary>
        /// <returns>CADdy2DPosition created out of Position2D</returns>
        public CADdy2DPosition sCADdy2DPosition()
        {
            return CADdy.DataTypesManager.Create2DPosition(_dX, _dY);
        }

        #endregion


        /// <summary>
        /// Scaling operator of a Position
        /// </summary>
        /// <param name="sPos">Position</param>
        /// <param name="d">scalar</param>
        /// <returns>Scaled Position</returns>
        public static Position2D operator *(Position2D sPos, double d)
        { return new Position2D(d * sPos._dX, d * sPos._dY); }

        /// <summary>
        ///  Scaling operator of a scalar
        /// </summary>
        /// <param name="sPos">Position</param>
        /// <param name="d">scalar</param>
        /// <returns>Scaled Position</returns>
        public static Position2D operator *(double d, Position2D sPos)
        { return new Position2D(d * sPos._dX, d * sPos._dY); }


        /// <summary>
        /// Prints sample sums and scalings to the console for visual checking.
        /// </summary>
        public static void ModulTest()
        {
            Vector2D sVec1 = new Vector2D(0.5, 0.0);
            Vector2D sVec2 = new Vector2D(0.0, 0.5);

            Position2D sPos1 = new Position2D(2.5, 0.0);
            Position2D sPos2 = new Position2D(0.0, 1.5);

            Console.WriteLine("sPos1 : {0}", sPos1);
            Console.WriteLine("sPos2 : {0}", sPos2);

            Console.WriteLine("sPos1 + sVec1 : {0}", sPos1 + sVec1);
            Console.WriteLine("sVec1 + sPos1 : {0}", sVec1 + sPos1);

            Console.WriteLine("sPos1 * 2.0: {0}", sPos1 * 2.0);
            Console.WriteLine("2.0 * sPos2: {0}", 2.0 * sPos2);
        }
    }
}

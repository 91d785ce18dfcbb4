// Stand-in for the CAD host's data types: positions, vectors, transforms (column vectors,
// t[row, col]), angles in degrees and the model's resolution.
using System;
using CADDYDATATYPESLib;

namespace CADdyHost
{
	internal class DataTypesManager : ICADdyDataTypesManager
	{
		public CADdyAngle CreateAngle(double dAngle) { return new Angle(dAngle); }
		public CADdyAngleRel CreateAngleRel(double dAngleRel) { return new Angle(dAngleRel); }
		public CADdy2DTransform Create2DTransform() { return new Transform2D(); }
		public CADdy2DPosition Create2DPosition(double dX, double dY) { return new Position2D(dX, dY); }
		public CADdy2DVector Create2DVector(double dX, double dY) { return new Vector2D(dX, dY); }
		public CADdy3DTransform Create3DTransform() { return new Transform3D(null); }
		public CADdy3DPosition Create3DPosition(double dX, double dY, double dZ) { return new Position3D(dX, dY, dZ); }
		public CADdy3DVector Create3DVector(double dX, double dY, double dZ) { return new Vector3D(dX, dY, dZ); }
	}

	/// <summary>
	/// An angle or relative angle in degrees.
	/// </summary>
	internal class Angle : CADdyAngle, CADdyAngleRel
	{
		internal Angle(double grad) { Grad = grad; }

		public double Grad { get; }
	}

	internal class Position2D : CADdy2DPosition
	{
		internal Position2D(double x, double y) { X = x; Y = y; }

		public double X { get; set; }
		public double Y { get; set; }

		public void Transform(CADdy2DTransform pITransform)
		{
			double[,] m = ((Transform2D)pITransform).M;
			double x = X;
			X = m[0, 0] * x + m[0, 1] * Y + m[0, 2];
			Y = m[1, 0] * x + m[1, 1] * Y + m[1, 2];
		}

		public CADdy2DVector ConvertTo2DVector() { return new Vector2D(X, Y); }
	}

	internal class Vector2D : CADdy2DVector
	{
		internal Vector2D(double x, double y) { X = x; Y = y; }

		public double X { get; set; }
		public double Y { get; set; }
		public double Length { get { return Math.Sqrt(X * X + Y * Y); } }
		public CADdyAngle Angle { get { return new Angle(Math.Atan2(Y, X) * 180.0 / Math.PI); } }

		public void Transform(CADdy2DTransform pITransform)
		{
			double[,] m = ((Transform2D)pITransform).M;
			double x = X;
			X = m[0, 0] * x + m[0, 1] * Y;
			Y = m[1, 0] * x + m[1, 1] * Y;
		}

		public void Multiply(double dFactor)
		{
			X *= dFactor;
			Y *= dFactor;
		}
	}

	/// <summary>
	/// A 3x3 matrix; each App... multiplies its step from the left.
	/// </summary>
	internal class Transform2D : CADdy2DTransform
	{
		internal double[,] M = { { 1, 0, 0 }, { 0, 1, 0 }, { 0, 0, 1 } };

		public void Identity() { M = new double[,] { { 1, 0, 0 }, { 0, 1, 0 }, { 0, 0, 1 } }; }

		public void Invert()
		{
			double a = M[0, 0], b = M[0, 1], c = M[1, 0], d = M[1, 1], tx = M[0, 2], ty = M[1, 2];
			double det = a * d - b * c;
			if (det == 0)
				throw new InvalidOperationException("Singular transformation");
			M = new double[,] {
				{ d / det, -b / det, (b * ty - d * tx) / det },
				{ -c / det, a / det, (c * tx - a * ty) / det },
				{ 0, 0, 1 } };
		}

		public void AppTranslation(CADdy2DVector pIVector) { Append(new double[,] { { 1, 0, pIVector.X }, { 0, 1, pIVector.Y }, { 0, 0, 1 } }); }
		public void AppScale(double dScale) { Append(new double[,] { { dScale, 0, 0 }, { 0, dScale, 0 }, { 0, 0, 1 } }); }
		public void AppScaleX(double dScale) { Append(new double[,] { { dScale, 0, 0 }, { 0, 1, 0 }, { 0, 0, 1 } }); }
		public void AppScaleY(double dScale) { Append(new double[,] { { 1, 0, 0 }, { 0, dScale, 0 }, { 0, 0, 1 } }); }

		public void AppRotation(CADdyAngleRel pIAngle)
		{
			double r = pIAngle.Grad * Math.PI / 180.0, cos = Math.Cos(r), sin = Math.Sin(r);
			Append(new double[,] { { cos, -sin, 0 }, { sin, cos, 0 }, { 0, 0, 1 } });
		}

		private void Append(double[,] step)
		{
			double[,] m = new double[3, 3];
			for (int i = 0; i < 3; i++)
				for (int j = 0; j < 3; j++)
					for (int k = 0; k < 3; k++)
						m[i, j] += step[i, k] * M[k, j];
			M = m;
		}
	}

	internal class Position3D : CADdy3DPosition
	{
		internal Position3D(double x, double y, double z) { X = x; Y = y; Z = z; }

		public double X { get; set; }
		public double Y { get; set; }
		public double Z { get; set; }
	}

	internal class Vector3D : CADdy3DVector
	{
		internal Vector3D(double x, double y, double z) { X = x; Y = y; Z = z; }

		public double X { get; set; }
		public double Y { get; set; }
		public double Z { get; set; }
	}

	/// <summary>
	/// A 4x4 matrix from 16 row-major values, identity without them.
	/// </summary>
	internal class Transform3D : CADdy3DTransform
	{
		private readonly double[,] _m = new double[4, 4];

		internal Transform3D(double[] rowMajor)
		{
			for (int i = 0; i < 16; i++)
				_m[i / 4, i % 4] = rowMajor != null ? rowMajor[i] : (i % 5 == 0 ? 1 : 0);
		}

		public double this[int lRow, int lCol] { get { return _m[lRow, lCol]; } }
	}

	internal class Resolution : CADdyResolution
	{
		public double ResolutionDistance { get { return 1e-6; } }
		public double ResolutionAngle { get { return 1e-9; } }
	}
}

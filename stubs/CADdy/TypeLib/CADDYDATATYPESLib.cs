// Stand-in for the host's type library (CADDYDATATYPESLib): positions, vectors, transforms, boxes,
// angles and the resolution that the add-ins use and their embedded declarations lack.
using System.Runtime.InteropServices;

namespace CADDYDATATYPESLib
{
	[ComImport, Guid("A2F68C0E-238E-4F69-AB4C-BD933A4F6AC1"), TypeIdentifier]
	public interface ICADdy2DVector
	{
		double X { [param: In] [DispId(1)] set; [DispId(1)] get; }

		double Y { [param: In] [DispId(2)] set; [DispId(2)] get; }

		double Length { [DispId(3)] get; }

		CADdyAngle Angle { [DispId(4)] [return: MarshalAs(UnmanagedType.Interface)] get; }

		/// <summary>
		/// Transforms this vector in place (the translation part does not apply).
		/// </summary>
		[DispId(5)]
		void Transform([In] [MarshalAs(UnmanagedType.Interface)] CADdy2DTransform pITransform);

		[DispId(6)]
		void Multiply([In] double dFactor);
	}

	/// <summary>
	/// Each App... appends its step: it applies after the steps already in the transformation.
	/// </summary>
	[ComImport, Guid("A9E656EF-FCF5-42DA-B23D-3C933AA565BE"), TypeIdentifier]
	public interface ICADdy2DTransform
	{
		[DispId(1)]
		void Identity();

		[DispId(2)]
		void Invert();

		[DispId(3)]
		void AppTranslation([In] [MarshalAs(UnmanagedType.Interface)] CADdy2DVector pIVector);

		[DispId(4)]
		void AppScale([In] double dScale);

		[DispId(5)]
		void AppScaleX([In] double dScale);

		[DispId(6)]
		void AppScaleY([In] double dScale);

		[DispId(7)]
		void AppRotation([In] [MarshalAs(UnmanagedType.Interface)] CADdyAngleRel pIAngle);
	}

	[ComImport, Guid("241705C3-0537-490C-A5B3-96D6CEED39AB"), TypeIdentifier]
	public interface ICADdy2DBox
	{
		double dLowX { [DispId(1)] get; }

		double dLowY { [DispId(2)] get; }

		double dHighX { [DispId(3)] get; }

		double dHighY { [DispId(4)] get; }
	}

	[ComImport, Guid("61360872-D090-40DA-A8FC-2634E2EC0EB2"), TypeIdentifier]
	public interface ICADdy3DPosition
	{
		double X { [param: In] [DispId(1)] set; [DispId(1)] get; }

		double Y { [param: In] [DispId(2)] set; [DispId(2)] get; }

		double Z { [param: In] [DispId(3)] set; [DispId(3)] get; }
	}

	[ComImport, Guid("2C911C34-43DA-44A7-852E-D6DEE104B02A"), TypeIdentifier]
	public interface ICADdy3DVector
	{
		double X { [param: In] [DispId(1)] set; [DispId(1)] get; }

		double Y { [param: In] [DispId(2)] set; [DispId(2)] get; }

		double Z { [param: In] [DispId(3)] set; [DispId(3)] get; }
	}

	/// <summary>
	/// A 4x4 matrix for column vectors, t[row, col].
	/// </summary>
	[ComImport, Guid("A3DE01D6-7B77-4FD3-A9C5-F7903D670961"), TypeIdentifier]
	public interface ICADdy3DTransform
	{
		double this[[In] int lRow, [In] int lCol] { [DispId(0)] get; }
	}

	/// <summary>
	/// Grad is the angle in degrees.
	/// </summary>
	[ComImport, Guid("3AAC712D-26C4-459F-9757-28244180B7CD"), TypeIdentifier]
	public interface ICADdyAngle
	{
		double Grad { [DispId(1)] get; }
	}

	[ComImport, Guid("01C7E9DA-DF3D-42AD-9DF7-81012ABF6825"), TypeIdentifier]
	public interface ICADdyAngleRel
	{
		double Grad { [DispId(1)] get; }
	}

	[ComImport, Guid("A84B91C3-1383-40BA-87F9-5974047E6CCC"), TypeIdentifier]
	public interface ICADdyResolution
	{
		/// <summary>
		/// Minimal distance (mm) of two points.
		/// </summary>
		double ResolutionDistance { [DispId(1)] get; }

		/// <summary>
		/// Minimal angle (rad) of two vectors.
		/// </summary>
		double ResolutionAngle { [DispId(2)] get; }
	}

	// coclasses
	[ComImport, Guid("A0A18086-15FC-4A0D-900B-DBCF9022B391"), TypeIdentifier]
	public interface CADdy2DPosition : ICADdy2DPosition { }

	[ComImport, Guid("64EF735F-83C2-4B96-98E7-874A06CD5515"), TypeIdentifier]
	public interface CADdy2DVector : ICADdy2DVector { }

	[ComImport, Guid("13297E68-2F1A-4EC3-9BB9-94F824200793"), TypeIdentifier]
	public interface CADdy2DTransform : ICADdy2DTransform { }

	[ComImport, Guid("1B8A686B-ACFD-47C5-9CD1-A23CAF85079B"), TypeIdentifier]
	public interface CADdy2DBox : ICADdy2DBox { }

	[ComImport, Guid("BA7357AD-A0B5-43F4-9FD9-D2523E894352"), TypeIdentifier]
	public interface CADdy3DPosition : ICADdy3DPosition { }

	[ComImport, Guid("ECC6BC34-3EE0-4FF0-B66E-654C08F45791"), TypeIdentifier]
	public interface CADdy3DVector : ICADdy3DVector { }

	[ComImport, Guid("3A122D7F-05FA-422C-9103-B022C6FDA051"), TypeIdentifier]
	public interface CADdy3DTransform : ICADdy3DTransform { }

	[ComImport, Guid("4C84327A-5B2D-4509-B198-0900D9FA92B1"), TypeIdentifier]
	public interface CADdyAngle : ICADdyAngle { }

	[ComImport, Guid("227BF23E-53EA-4BDE-8B53-BBA4FED8AF84"), TypeIdentifier]
	public interface CADdyAngleRel : ICADdyAngleRel { }

	[ComImport, Guid("0EA1126C-C474-48EC-9EDF-0D72CA262A21"), TypeIdentifier]
	public interface CADdyResolution : ICADdyResolution { }
}

/*
 * Encodes a camera view as a sphere and an angle and packs them into index = sphere * 10 + angle,
 * which matches the static view constants and keys the Names table. Sphere 0 holds the five driver
 * views, and spheres 1 and 2 hold nine drone views each. jump cycles the sphere through 0, 1, 2
 * and rotate cycles the angle within the current sphere's count. angle0 remembers the last inside
 * angle, so coming back to sphere 0 restores it. init must run before anything reads Names.
 */
using UnityEngine;

namespace TCar
{
	public class CamView
	{
		/// <summary>
		/// Left at the default 0, so the front driver view has index 0.
		/// </summary>
		public static int InFore1;

		public static int InFore2 = 1;

		public static int InBack = 2;

		public static int InLeft = 3;

		public static int InRight = 4;

		public static int ExCenter1 = 10;

		public static int ExRear1 = 11;

		public static int ExRearRight1 = 12;

		public static int ExRight1 = 13;

		public static int ExFrontRight1 = 14;

		public static int ExFront1 = 15;

		public static int ExFrontLeft1 = 16;

		public static int ExLeft1 = 17;

		public static int ExRearLeft1 = 18;

		public static int ExCenter2 = 20;

		public static int ExRear2 = 21;

		public static int ExRearRight2 = 22;

		public static int ExRight2 = 23;

		public static int ExFrontRight2 = 24;

		public static int ExFront2 = 25;

		public static int ExFrontLeft2 = 26;

		public static int ExLeft2 = 27;

		public static int ExRearLeft2 = 28;

		/// <summary>
		/// Thirty slots filled by init; indices 5 to 9, 19 and 29 get no name and stay null.
		/// </summary>
		public static string[] Names;

		public int sphere;

		public int angle;

		public int angle0;

		public int index;

		public CamView(int iSphere, int iAngle)
		{
			this.set(iSphere, iAngle);
		}

		public static void init()
		{
			CamView.Names = new string[30];
			CamView.Names[CamView.InFore1] = "Driver > Front";
			CamView.Names[CamView.InFore2] = "Driver > Front-Hood";
			CamView.Names[CamView.InBack] = "Driver > Rear";
			CamView.Names[CamView.InLeft] = "Driver > Left";
			CamView.Names[CamView.InRight] = "Driver > Right";
			CamView.Names[CamView.ExCenter1] = "Drone1 > Center";
			CamView.Names[CamView.ExRear1] = "Drone1 > Rear";
			CamView.Names[CamView.ExRearRight1] = "Drone1 > Rear-Right";
			CamView.Names[CamView.ExRight1] = "Drone1 > Right";
			CamView.Names[CamView.ExFrontRight1] = "Drone1 > Front-Right";
			CamView.Names[CamView.ExFront1] = "Drone1 > Front";
			CamView.Names[CamView.ExFrontLeft1] = "Drone1 > Front-Left";
			CamView.Names[CamView.ExLeft1] = "Drone1 > Left";
			CamView.Names[CamView.ExRearLeft1] = "Drone1 > Rear-Left";
			CamView.Names[CamView.ExCenter2] = "Drone2 > Center";
			CamView.Names[CamView.ExRear2] = "Drone2 > Rear";
			CamView.Names[CamView.ExRearRight2] = "Drone2 > Rear-Right";
			CamView.Names[CamView.ExRight2] = "Drone2 > Right";
			CamView.Names[CamView.ExFrontRight2] = "Drone2 > Front-Right";
			CamView.Names[CamView.ExFront2] = "Drone2 > Front";
			CamView.Names[CamView.ExFrontLeft2] = "Drone2 > Front-Left";
			CamView.Names[CamView.ExLeft2] = "Drone2 > Left";
			CamView.Names[CamView.ExRearLeft2] = "Drone2 > Rear-Left";
		}

		public void set(int iSphere, int iAngle)
		{
			// The sphere must be set first because setAngle picks its count from the current
			// sphere.
			this.setSphere(iSphere, 0);
			this.setAngle(iAngle, 0);
			this.updateIndex();
		}

		public void jump()
		{
			// Example: from sphere 2, (2 + 1) % 3 gives 0, and setSphere puts back angle0. From
			// sphere 0 at angle 3 it moves to sphere 1 and keeps angle 3, giving index 13.
			this.setSphere(0, 1);
			this.updateIndex();
		}

		public void rotate()
		{
			this.setAngle(0, 1);
			this.updateIndex();
		}

		private void setSphere(int value, int delta)
		{
			int count = 3;
			// A nonzero delta steps from the current sphere and wraps; a zero delta takes value
			// modulo 3.
			this.sphere = ((delta != 0) ? ((this.sphere + delta) % count) : (value % count));
			if (this.sphere == 0)
			{
				// Restores the last inside angle so the driver view comes back where it was left;
				// set then overwrites it through setAngle.
				this.angle = this.angle0;
			}
		}

		private void setAngle(int value, int delta)
		{
			// setSphere with nonnegative input only yields spheres 0 to 2, and each of those sets
			// count to a nonzero value.
			int count = 0;
			if (this.sphere == 0)
			{
				count = 5;
			}
			if (this.sphere == 1)
			{
				count = 9;
			}
			if (this.sphere == 2)
			{
				count = 9;
			}
			// Example: sphere 1 at angle 8, rotated, gives (8 + 1) % 9 = 0, which is index 10
			// (ExCenter1).
			this.angle = ((delta != 0) ? ((this.angle + delta) % count) : (value % count));
			if (this.sphere == 0)
			{
				// Only inside angles are remembered, for setSphere to restore later.
				this.angle0 = this.angle;
			}
		}

		public void updateIndex()
		{
			// Example: sphere 2 with angle 3 gives 23, which is ExRight2.
			this.index = this.sphere * 10 + this.angle;
		}
	}
}

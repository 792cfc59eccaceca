/*
 * Sets the text boxes of the position generator and the angle/distance tool and checks the
 * results, which update as soon as an input changes, with no button.
 */
using System.Windows.Forms;
using Xunit;

namespace FLDev.Tests
{
	public class MathUtilTests
	{
		[Fact]
		public void PositionGeneratorGivesTheEndPoint()
		{
			using (Ui ui = new Ui())
			{
				ui.Text("txtInitPoint_PosGen").Text = "10, 5, -20";
				ui.Text("txtBaseDistance_PosGen").Text = "100";
				ui.Text("txtBaseAngle_PosGen").Text = "0";
				// Angle 0 moves the point along z: -20 + 100 = 80.
				Assert.Equal("10, 5, 80", ui.Text("txtFinalPoint_PosGen").Text);

				ui.Get<CheckBox>("chkPerpend_PosGen").Checked = true;
				// Ticking Perpend moves along x instead: 10 + 100 = 110.
				Assert.Equal("110, 5, -20", ui.Text("txtFinalPoint_PosGen").Text);

				ui.Text("txtBaseAngle_PosGen").Text = "90";
				Assert.Equal("10, 5, -120", ui.Text("txtFinalPoint_PosGen").Text);
			}
		}

		[Fact]
		public void AngleAndDistanceBetweenTwoPoints()
		{
			using (Ui ui = new Ui())
			{
				ui.Text("txtInitPoint_AngleDist").Text = "1, 1, 1";
				ui.Text("txtFinalPoint_AngleDist").Text = "4, 5, 13";
				// The deltas are 3, 4 and 12, and sqrt(9 + 16 + 144) = 13.
				Assert.Equal("13", ui.Text("txtDistance_AngleDist").Text);
				Assert.Equal("18, 14, 53", ui.Text("txtAngles_AngleDist").Text);

				// Equal points: distance 0 and the angles are left as they were.
				ui.Text("txtFinalPoint_AngleDist").Text = "1, 1, 1";
				Assert.Equal("0", ui.Text("txtDistance_AngleDist").Text);
				Assert.Equal("18, 14, 53", ui.Text("txtAngles_AngleDist").Text);
			}
		}
	}
}

// The st1_1 props from the player (`dotnet run --project player st1_1`), one command a line:
// tap Sink / tap Tap / tap Cap1 / wait 1.1 (the basin fills) / tap Cap0 / wait 1.1 (it drains) / tap Toilet / tap Code / wait 4.1 /
// tap Cover1 / tap Tank / tap TankCover / tap Bed_B / tap Sheet0 / tap Pillow / tap Hole / tap HoleCover / look
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests {
	public class PropsTests {
		// The words of the look line that starts with head ("shown", "tap").
		static string[] Line(GameRun run, string head) => run.Look.Split('\n').First(l => l.StartsWith(head + " ")).Split(' ').Skip(1).Where(w => w != "").ToArray();

		static float Y(string name) => GameObject.Find(name).transform.localPosition.y;

		[Fact]
		public void TheToiletFlushesAndTheLidsSheetsPillowAndHoleCoverToggle(){
			GameRun run = new GameRun("st1_1");
			Assert.Contains("close-up ToiletUp", run.Do("tap Toilet", "tap Code", "wait 0.5", "look"));
			Assert.Equal(new[] { "ToiletWater0", "ToiletWater1" }, Line(run, "shown"));
			Assert.DoesNotContain("Code", Line(run, "tap"));	// locked while it flushes
			run.Do("wait 2.1");
			Assert.DoesNotContain("ToiletWater0", Line(run, "shown"));
			run.Do("wait 1.5");
			Assert.Equal(new[] { "ToiletWater0" }, Line(run, "shown"));
			Assert.Contains("Code", Line(run, "tap"));
			run.Do("tap Cover1");
			Assert.Contains("Cover0", Line(run, "tap"));
			Assert.DoesNotContain("Cover1", Line(run, "tap"));
			run.Do("tap Cover0");
			Assert.Contains("Cover1", Line(run, "tap"));

			run.Do("tap Tank");
			float lid = Y("TankCover"), pillow = Y("Pillow");
			run.Do("tap TankCover");
			Assert.Equal(1.58f, Y("TankCover"));
			run.Do("tap TankCover", "tap Pillow");
			Assert.Equal(lid, Y("TankCover"));
			Assert.Equal(3.7f, Y("Pillow"));
			run.Do("tap Pillow");
			Assert.Equal(pillow, Y("Pillow"));

			run.Do("tap Bed_B", "tap Sheet0");
			Assert.Equal(new[] { "Sheet1" }, Line(run, "shown"));
			run.Do("tap Sheet1");
			Assert.Equal(new[] { "Sheet0" }, Line(run, "shown"));
			run.Do("tap Hole", "tap HoleCover");
			Assert.Equal(new[] { "HoleOpen" }, Line(run, "shown"));
			Assert.DoesNotContain("HoleCover", Line(run, "tap"));	// one way
		}

		[Fact]
		public void TheBasinFillsOnlyWithTheTapOnAndThePlugIn(){
			GameRun run = new GameRun("st1_1");
			run.Do("tap Sink", "tap Tap", "wait 1.1");
			Assert.Equal(new[] { "SinkWater" }, Line(run, "shown"));	// running, plug out: no basin
			run.Do("tap Tap", "tap Cap1", "wait 1.1");
			Assert.Empty(Line(run, "shown"));	// plug in, tap off: none either
			run.Do("tap Tap", "wait 0.3");
			Assert.Equal(new[] { "SinkWater", "Basin" }, Line(run, "shown"));	// both: it fills over a second...
			Assert.DoesNotContain("Tap", Line(run, "tap"));	// ...with tap and plug locked
			run.Do("wait 0.8", "tap Tap", "wait 1.1");
			Assert.Equal(new[] { "Basin" }, Line(run, "shown"));	// the tap off leaves it full
			Assert.Equal(1f, GameObject.Find("Basin").GetComponent<SpriteRenderer>().color.a);
			run.Do("tap Cap0", "wait 1.1");
			Assert.Empty(Line(run, "shown"));	// plug out: drained
			Assert.Contains("Cap1", Line(run, "tap"));
		}
	}
}

/*
 * Checks MikuHandler end to end by feeding command lines to Run and looking for expected text in
 * the status it returns. xUnit builds a new Tests instance for each test, so Scene clears
 * components, pending invokes and recorded Java calls first, while Time.time and the quality level
 * carry over.
 */
using Xunit;
using static Program;

public class Tests {
	public Tests() => Scene();

	static void Shows(string state, params string[] lines) => Assert.Contains(state, Run(lines));

	[Fact]
	public void Touch(){
		Shows("STATUS=2", "Miku Speak", "touch 0 0", "frames 1 16");
		// The point (150, 0) lies inside the collider rect, which spans x from 100 up to 300,
		// while (0, 0) above does not.
		Shows("STATUS=1", "touch 150 0", "frames 1 16");
		Shows("STATUS=0", "frames 40 16");
	}

	[Fact]
	public void Poses(){
		Shows("STATUS=2 idle=True dance=False Dance music=False masks=256,513", "Miku Dance", "Miku Speak");
	}

	[Fact]
	public void Dance(){
		Shows("idle=False dance=True Dance music=True masks=768,1", "Miku Dance", "frames 218 1000");
		Shows("STATUS=0 idle=True", "frames 2 1000");
		Shows("STATUS=2", "Miku Dance", "Miku Smile", "frames 1 1000", "Miku Speak", "frames 220 1000");
	}

	[Fact]
	public void QualityLevel(){
		Shows("quality=5", "Miku SetQualityLevel 9");
		Shows("quality=0", "Miku SetQualityLevel -2");
		Shows("quality=5", "Miku ChangeQuality");
		// Component.Call invokes with DoNotWrapExceptions, so the exception reaches the caller
		// without a reflection wrapper.
		Assert.Throws<System.FormatException>(() => Run("Miku SetQualityLevel x"));
	}

	[Fact]
	public void AutoDetectQuality(){
		Shows("calls=setCurrentQualityLevel(0) cam", "Miku AutoDetectQuality", "frames 250 40");
		Scene();
		Shows("calls=setCurrentQualityLevel(5) cam", "Miku AutoDetectQuality", "Miku Smile", "frames 120 16");
	}

	[Fact]
	public void GyroCam(){
		Shows("x = 10, y = 30,", "tilt 1 -0.7 0", "frames 100 16");
	}

	[Fact]
	public void Shadow(){
		shadow.t = new();
		Shows("shadow=True gui=True {X=0,Y=0,Width=100,Height=100}", "frames 1 16");
	}
}

using UnityEngine;
using Xunit;

public class LevelTests : Harness
{
	[Fact]
	public void Explore()
	{
		Game.Start();
		Play("Showlevels", "LoadLevelW1L1", "wait 1");
		JumpAtGaps(60);
		System.IO.File.WriteAllText("/tmp/explore.txt", Printed);
	}
}

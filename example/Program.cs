using UnityEngine;

// Console host: builds the Title scene, then plays one command per stdin line.
public static class Program
{
	public static int Main()
	{
		Play.Start();
		string line;
		while ((line = System.Console.In.ReadLine()) != null)
		{
			if (!Play.IsComment(line)) Host.Out.WriteLine("> " + line);
			Play.Command(line);
		}
		Host.Out.Flush();
		return 0;
	}
}

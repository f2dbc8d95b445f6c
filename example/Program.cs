using System;
using UnityEngine;

/// <summary>
/// Starts the game in the build given as the first argument (Free, Banner or Paid; Banner when
/// there is none) and plays it on commands read from standard input, one a line.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Scene.Start(args.Length > 0 ? Enum.Parse<PaymentType>(args[0]) : PaymentType.Banner);
		Console.WriteLine(Scene.Status());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Scene.Command(line);
			Console.WriteLine(Scene.Status());
		}
	}
}

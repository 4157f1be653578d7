// The start program: registers the scenes, opens Title and runs typed commands.
using System;
using System.IO;
using UnityEngine;

namespace Host
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			Scenes.Register();
			Engine.LoadScene("Title");
			Engine.Frame();
			TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
			string line;
			while ((line = input.ReadLine()) != null && Commands.Run(line)) {
			}
		}
	}
}

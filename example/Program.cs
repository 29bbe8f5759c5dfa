using System;
using UtilLibrary;

namespace Example
{
	// Stores a home folder for the editor and the main tool, then prints each tool's work folder.
	public class Program
	{
		public static void Main(string[] args)
		{
			MyRegistry.S_SetRegistry(MyRegistry.HomePath_IEDITOR, MyRegistry.HomeKey, args[0]);
			MyRegistry.S_SetRegistry(MyRegistry.HomePath_IPC, MyRegistry.HomeKey, args[0]);
			Console.WriteLine(MyRegistry.S_GetWorkPathRegistry(MyRegistry.WorkPath_IEDITOR, MyRegistry.WorkKey, true));
			Console.WriteLine(MyRegistry.S_GetWorkPathRegistry(MyRegistry.WorkPath_IPC, MyRegistry.WorkKey, true));
		}
	}
}

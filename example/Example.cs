// Stands in for SQL Server: calls TVLog.InitMethod2, then FillRow for each object, and prints the row.
using System;

class Example
{
	static void Main(string[] args)
	{
		foreach (object o in TVLog.InitMethod2(args[0]))
		{
			TVLog.FillRow(o, out var time, out var message, out var category, out var instanceId);
			Console.WriteLine("{0}\t{1}\t{2}\t{3}", time, message, category, instanceId);
		}
	}
}

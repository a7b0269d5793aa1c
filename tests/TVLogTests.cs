/*
 * Tests drive TVLog.InitMethod2 and FillRow against a fresh event log per test, checking row
 * order, message cutting, and enumerator behaviour at the end, after Reset and after the log is
 * cleared.
 */
using System;
using System.Collections;
using System.Diagnostics;
using Xunit;

public class TVLogTests
{
	static string NewLog(params string[] messages)
	{
		// A GUID-based name keeps each test's log and source apart.
		string name = "T" + Guid.NewGuid().ToString("N");
		EventLog.CreateEventSource(name + "Src", name);
		for (int i = 0; i < messages.Length; i++)
			EventLog.WriteEntry(name + "Src", messages[i], EventLogEntryType.Information, i + 1);
		return name;
	}

	[Fact]
	public void RowsComeBackInOrderWithLongMessagesCut()
	{
		var rows = new ArrayList();
		foreach (object o in TVLog.InitMethod2(NewLog("first", "second", new string('x', 1001))))
		{
			TVLog.FillRow(o, out var time, out var message, out var category, out var instanceId);
			rows.Add(message.Value + "|" + instanceId.Value);
		}
		// The 1001-character message comes back cut to 1000.
		Assert.Equal(new object[] { "first|1", "second|2", new string('x', 1000) + "|3" }, rows.ToArray());
	}

	[Fact]
	public void EmptyLogPastTheEndResetAndCleared()
	{
		Assert.False(TVLog.InitMethod2(NewLog()).GetEnumerator().MoveNext());
		string name = NewLog("only");
		IEnumerator rows = TVLog.InitMethod2(name).GetEnumerator();
		Assert.True(rows.MoveNext());
		Assert.False(rows.MoveNext());
		// Past the end, Current is null rather than throwing.
		Assert.Null(rows.Current);
		rows.Reset();
		Assert.True(rows.MoveNext());
		Assert.Equal("only", ((EventLogEntry)rows.Current).Message);
		new EventLog(name).Clear();
		// After Clear, the entry Current refers to can no longer be read.
		Assert.ThrowsAny<Exception>(() => rows.Current);
	}
}

/*
 * Exposes a Windows event log as a SQL Server table-valued function: InitMethod2 builds a TVLog
 * that acts as its own enumerator, and FillRow turns each entry from Current into one row. The row
 * cursor is shared state, so a second pass needs Reset first.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Data.SqlTypes;
using Microsoft.SqlServer.Server;

public class TVLog : IEnumerator, IEnumerable, IDisposable
{
	EventLog m_ev;
	EventLogEntryCollection m_evc;
	int m_iLimit;
	int m_iRow = -1;

	public TVLog(string LogName)
	{
		m_ev = new EventLog(LogName);
		m_evc = m_ev.Entries;
		// The count is read once, so entries added after construction are never reached.
		m_iLimit = m_evc.Count - 1;
	}

	public IEnumerator GetEnumerator()
	{
		return this;
	}
	
	public bool MoveNext()
	{
		// increment until we exceed the limit
		return (m_iLimit > m_iRow++);
	}
	
	public object Current
	{
		get {
			try
			{
				return (m_evc[m_iRow]);
			}
			catch (Exception) when (m_iRow < 0 || m_iRow > m_iLimit)
			{
				return null;
			}
		}
	}
	
	public void Reset()
	{
		m_iRow = -1;
	}

	public void Dispose()
	{
		m_ev.Dispose();
	}
	
	[Microsoft.SqlServer.Server.SqlFunction(FillRowMethodName="FillRow", 
	TableDefinition="messagetime datetime, message nvarchar(4000), category nvarchar(4000), instanceid int")]
	public static IEnumerable InitMethod2(string LogName)
	{
		return new TVLog(LogName);
	}

	public static void FillRow(Object obj, out SqlDateTime Time, out SqlString Message, out SqlString Category, out SqlInt32 InstanceID)
	{
		EventLogEntry e = (EventLogEntry)obj;
		Time = e.TimeGenerated;
		if (e.Message.Length > 1000)
		{
			Message = e.Message.Substring(0, 1000);
		}
		else
		{
			Message = e.Message;
		}
		Category = e.Category;
		InstanceID = (int)e.InstanceId;
	}
}

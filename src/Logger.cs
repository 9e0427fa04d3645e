using System;

/// <summary>
/// Writes every level through the engine's log, marked with the level and the type's name.
/// </summary>
public class Logger
{
	private readonly string _typeName;

	public Logger(Type type)
	{
		_typeName = type.Name;
	}

	public bool isDebugEnabled
	{
		get { return true; }
	}

	public void Debug(object message)
	{
		UnityEngine.Debug.Log (Format ("DEBUG", message));
	}

	public void DebugFormat(string format, params object[] args)
	{
		Debug (string.Format (format, args));
	}

	public void Info(object message)
	{
		UnityEngine.Debug.Log (Format ("INFO", message));
	}

	public void Warn(object message)
	{
		UnityEngine.Debug.LogWarning (Format ("WARN", message));
	}

	public void Fatal(object message)
	{
		UnityEngine.Debug.LogError (Format ("FATAL", message));
	}

	private string Format(string level, object message)
	{
		return level + " " + _typeName + ": " + message;
	}
}

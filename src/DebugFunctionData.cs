using System;

/// <summary>
/// One debug-menu entry: its label and what it runs.
/// </summary>
public class DebugFunctionData
{
    public String description;
    public Action execute;

    public DebugFunctionData(String aDescription, Action aExecute)
    {
        description = aDescription;
        execute = aExecute;
    }
}

using System;

/// <summary>
/// PatchManager's version configuration; PatchManager only creates it.
/// </summary>
[Serializable]
public class VersionConfig
{
}

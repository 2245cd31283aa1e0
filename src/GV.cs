using System.Collections.Generic;

/// <summary>
/// Game values: the cars by their CarInfo index.
/// </summary>
public static class GV
{
	public static Dictionary<string, CarName> carsByInd = new Dictionary<string, CarName> { { "0", CarName.Rally } };
}

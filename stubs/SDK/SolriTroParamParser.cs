// Stands in for the publisher SDK's reader of native reply strings (SolriTroParamParser). Compiled
// into the game library (src/Game.csproj includes stubs/SDK) because it returns the game's SDK types.
// A reply is a run of fields, each written as its length in characters, ':' and its text, e.g.
// "1:7" "1:0" "0:". Each Get call takes the first field off the string; a missing or unreadable
// field leaves the value unchanged.
public static class SolriTroParamParser
{
	static string TakeField(ref string param)
	{
		if (string.IsNullOrEmpty(param)) return null;
		int colon = param.IndexOf(':');
		int length;
		if (colon < 0 || !int.TryParse(param.Substring(0, colon), out length) || length < 0 || colon + 1 + length > param.Length)
		{
			param = string.Empty;
			return null;
		}
		string field = param.Substring(colon + 1, length);
		param = param.Substring(colon + 1 + length);
		return field;
	}

	/// Writes one field in the reply format.
	public static string MakeField(object value)
	{
		string text;
		if (value == null) text = string.Empty;
		else if (value is bool) text = ((bool)value) ? "1" : "0";
		else if (value is System.Enum) text = System.Convert.ToInt64(value).ToString();
		else text = System.Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
		return text.Length + ":" + text;
	}

	public static void GetIntValue(ref string param, ref int value)
	{
		int parsed;
		if (int.TryParse(TakeField(ref param), out parsed)) value = parsed;
	}

	public static void GetLongValue(ref string param, ref long value)
	{
		long parsed;
		if (long.TryParse(TakeField(ref param), out parsed)) value = parsed;
	}

	public static void GetInt64Value(ref string param, ref long value)
	{
		GetLongValue(ref param, ref value);
	}

	public static void GetBoolValue(ref string param, ref bool value)
	{
		string field = TakeField(ref param);
		if (field == "1" || field == "true") value = true;
		else if (field == "0" || field == "false") value = false;
	}

	public static void GetStringValue(ref string param, ref string value)
	{
		string field = TakeField(ref param);
		if (field != null) value = field;
	}

	/// A result code that cannot be read counts as UNKNOWN.
	public static SolriTroResult GetResultValue(ref string param)
	{
		int code = (int)SolriTroResult.UNKNOWN;
		GetIntValue(ref param, ref code);
		return (SolriTroResult)code;
	}
}

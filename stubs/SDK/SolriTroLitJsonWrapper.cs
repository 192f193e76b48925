// Stands in for the publisher SDK's JSON builders for log records (SolriTroLitJsonWrapper, and
// SolriTroJsonWrapper which offers the same Add/ToString). Compiled into the game library
// (src/Game.csproj includes stubs/SDK) next to the SDK's log code; it writes through LitJson.
global using SolriTroJsonWrapper = SolriTroLitJsonWrapper; // the same builder under its other name
using LitJson;

public class SolriTroLitJsonWrapper
{
	JsonData mData = new JsonData();

	public SolriTroLitJsonWrapper()
	{
		mData.SetJsonType(JsonType.Object);
	}

	/// Numbers, text and flags keep their JSON type; anything else is written as its text.
	public void Add(string szKey, object value)
	{
		JsonData item;
		if (value == null) item = null;
		else if (value is int || value is long || value is double || value is bool || value is string) item = new JsonData(value);
		else if (value is float) item = new JsonData((double)(float)value);
		else if (value is short || value is byte || value is uint) item = new JsonData(System.Convert.ToInt64(value));
		else item = new JsonData(value.ToString());
		mData[szKey] = item;
	}

	public override string ToString()
	{
		return mData.ToJson();
	}
}

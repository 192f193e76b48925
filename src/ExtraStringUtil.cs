using System.Text;

/// <summary>
/// Builds the text part of a log entry, one added line per piece of information.
/// </summary>
public class ExtraStringUtil
{
    private StringBuilder mBuilder = new StringBuilder();

    public void Add(string szLine)
    {
        if (mBuilder.Length > 0)
            mBuilder.Append('\n');
        mBuilder.Append(szLine);
    }

    public override string ToString()
    {
        return mBuilder.ToString();
    }
}

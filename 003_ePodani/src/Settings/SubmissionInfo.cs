/*
 * Describes a submission type and instance. With ClassName "X", eType "E", ID "5" and internalID
 * "i1", DisplayName gives "X (E)", MemberName gives "X|E" and ToString gives "X/5[i1]". Blank
 * parts are skipped in ToString.
 */
using System;

namespace ePodani.Settings
{
  [Serializable]
  public class SubmissionInfo
  {
    public string ClassName;
    public string eType;
    public string ID;
    public string internalID;
    public string VS;
    public int[] vslengths;
    public string XMLNamespace;
    public string XMLRoolElement;

    public string DisplayName => string.Format("{0} ({1})", ClassName, eType);

    public string MemberName => string.Format("{0}|{1}", ClassName, eType);

    public override string ToString()
    {
      var sb = new System.Text.StringBuilder();
      if (!string.IsNullOrWhiteSpace(ClassName))
      {
        sb.Append(ClassName);
      }
      if (!string.IsNullOrWhiteSpace(ID))
      {
        sb.Append("/" + ID);
      }
      if (!string.IsNullOrWhiteSpace(internalID))
      {
        sb.Append("[" + internalID + "]");
      }
      return sb.ToString();
    }
  }
}

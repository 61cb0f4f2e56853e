/*
 * Holds the saved state of one element inside a dependent frame: the element is either a framed
 * control or a commented control, and the state also records its parent ID and visibility. Each
 * constructor stores one of the two nested data objects and sets the other to null, and every
 * later member branches on the element type to choose between them. The registry and file writers
 * emit version, parent ID, visibility and type, then let the chosen nested object serialize
 * itself. The readers accept only version 601 and return null when the version differs or the
 * nested data fails to load.
 */
namespace MoveGraphLibrary
{
  using System;
  using System.Windows.Forms;
  using System.IO; 

  public enum ElementInsideFrame
  {
    FramedControl = 0,
    CommentedControl = 1
  }

  public class ElementInsideDependentFrame_Data
  {
    long idParent;
    bool bVisible;
    ElementInsideFrame elemtype;
    FramedControl_Data dataFC;
    CommentedControl_Data dataCC;

    /// <summary>
    /// Both writers emit this value, but both readers compare against the literal 601, so the two
    /// must be changed together.
    /// </summary>
    int version = 601;

    public ElementInsideDependentFrame_Data(ElementInsideDependentFrame element)
    {
      bVisible = element.Visibility;
      elemtype = element.ElementType;

      // Any type other than CommentedControl takes the framed-control branch below.
      if (elemtype == ElementInsideFrame.CommentedControl)
      {
        dataFC = null;
        dataCC = new CommentedControl_Data(element.CommentedControl);

        return;
      }

      dataFC = new FramedControl_Data(element.FramedControl);
      dataCC = null;
    }

    /// <summary>
    /// The loaders use this constructor and the next one; visibility defaults to true and parent ID
    /// to 0 until the reader overwrites them.
    /// </summary>
    public ElementInsideDependentFrame_Data(FramedControl_Data dfc)
    {
      elemtype = ElementInsideFrame.FramedControl;
      bVisible = true;
      dataFC = dfc;
      dataCC = null;
    }

    public ElementInsideDependentFrame_Data(CommentedControl_Data dcc)
    {
      elemtype = ElementInsideFrame.CommentedControl;
      bVisible = true;
      dataFC = null;
      dataCC = dcc;
    }

    public long ParentID
    {
      get
      { return idParent; }
      set
      { idParent = value; }
    }

    public bool Visibility
    {
      get
      { return bVisible; }
      set
      { bVisible = value; }
    }

    public ElementInsideFrame ElementType
    {
      get
      { return elemtype; }
    }

    public FramedControl_Data FramedControl
    {
      get
      { return dataFC; }
    }

    public CommentedControl_Data CommentedControl
    {
      get
      { return dataCC; }
    }

    /// <summary>
    /// Reads the ID from whichever nested object the element type selects; the other one is null.
    /// </summary>
    public long ID
    {
      get
      {
        if (elemtype == ElementInsideFrame.CommentedControl)
          return dataCC.ID;

        return dataFC.ID;
      }
    }

    public void IntoRegistry(Microsoft.Win32.RegistryKey regkey, string name)
    {
      // Value layout: version, parent ID, visibility as text, and element type as its integer
      // value.
      string[] ss = new string[4];
      ss[0] = version.ToString();
      ss[1] = idParent.ToString();
      ss[2] = bVisible.ToString();
      ss[3] = ((int)elemtype).ToString();

      regkey.SetValue(name, ss, Microsoft.Win32.RegistryValueKind.MultiString); 

      // Nested data is stored under its own value name with a type suffix, and FromRegistry must
      // build the same name.
      if (elemtype == ElementInsideFrame.CommentedControl)
        dataCC.IntoRegistry(regkey, name+ "_ElemCC"); 
      else
        dataFC.IntoRegistry(regkey, name+ "_ElemFC");
    }

    public static ElementInsideDependentFrame_Data FromRegistry(Microsoft.Win32.RegistryKey regkey, string name)
    {
      ElementInsideDependentFrame_Data elem = null; 

      string[] s = (string[])regkey.GetValue(name);

      int nversion; 

      // Short-circuiting means s[0] is converted only when the array has exactly four entries.
      if (s != null &&
          s.Length == 4 &&
          (nversion = Convert.ToInt32(s[0])) == 601)
      {
        ElementInsideFrame eif = (ElementInsideFrame)Convert.ToInt32(s[3]);

        if (eif == ElementInsideFrame.CommentedControl)
        {
          CommentedControl_Data cc = CommentedControl_Data.FromRegistry(regkey, name+ "_ElemCC");

          if (cc != null)
            elem = new ElementInsideDependentFrame_Data(cc);
        }
        else
        {
          FramedControl_Data fc = FramedControl_Data.FromRegistry(regkey, name+ "_ElemFC");

          if (fc != null)
            elem = new ElementInsideDependentFrame_Data(fc);
        }
      }
      
      // A non-null elem means the version check passed, so s has four entries and s[1] and s[2]
      // can be read.
      if (elem != null)
      {
        elem.ParentID = Convert.ToInt64(s[1]);
        elem.Visibility = Convert.ToBoolean(s[2]);
      }

      return elem;
    }

    /// <summary>
    /// FromFile reads these fields back in this same order, followed by the nested data.
    /// </summary>
    public void IntoFile(BinaryWriter bw)
    {
      bw.Write(version);
      bw.Write(idParent);
      bw.Write(bVisible);
      bw.Write((int)elemtype);

      if (elemtype == ElementInsideFrame.CommentedControl)
        dataCC.IntoFile(bw);
      else
        dataFC.IntoFile(bw);
    }

    public static ElementInsideDependentFrame_Data FromFile(BinaryReader br)
    {
      int nversion = br.ReadInt32();

      // Returns before reading anything more, leaving the stream just past the version.
      if (nversion != 601)
        return null;

      long nIDparent    = br.ReadInt64(); 
      bool bVisibility  = br.ReadBoolean();
      // Any stored integer other than 1 is read as FramedControl.
      ElementInsideFrame eif = (ElementInsideFrame)br.ReadInt32();
      ElementInsideDependentFrame_Data elem = null; 

      if (eif == ElementInsideFrame.CommentedControl)
      {
        CommentedControl_Data cc = CommentedControl_Data.FromFile(br);

        if (cc != null)
          elem = new ElementInsideDependentFrame_Data(cc);
      }
      else
      {
        FramedControl_Data fc = FramedControl_Data.FromFile(br);

        if (fc != null)
          elem = new ElementInsideDependentFrame_Data(fc);
      }
      
      if (elem != null)
      {
        elem.ParentID = nIDparent;
        elem.Visibility = bVisibility;
      }

      return elem;
    }
  }
}

/*
 * Turns a DependentFrame's settings and its list of child elements into a plain data object, and
 * saves or restores that object through a registry key or a binary stream. Each constructor and
 * the ID setter set every child's ParentID to this object's ID, so the children always point at
 * their owning frame. The registry form is a 23-string main value plus a "_Arrays" value plus one
 * value per child. The file form writes the same fields followed by each child's own record. Each
 * reader checks the format number 605 and returns null on any mismatch or exception, and the
 * writers swallow exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace MoveGraphLibrary
{
    //含有从属帧的控件的数据类
    public class DependentFrame_Data
    {
        //版本号
        private int m_version = 605;
        //ID
        private long m_id;

        //子元素数组
        private List<DependentFrameElement_Data> data_elems = new List<DependentFrameElement_Data>();

        //四条边外的缩进尺寸
        private int[] sidespace;

        //线段
        private Pen penFrame;
        //标题
        private string m_title;
        //标题对齐方式
        private StringAlignment alignment;
        //标题缩进尺寸
        private int m_titlespace;
        //标题字体
        private Font m_font;
        //标题颜色
        private Color clrTitle;


        //由DependentFrame构造
        public DependentFrame_Data(DependentFrame df)
        {
            // Child elements are rebuilt from the live control and re-pointed at this ID. The
            // side-space array and the font are kept as returned by the control. The pen goes
            // through Auxi_Common.PenCopy, and the title through string.Copy, which throws on a
            // null title.
            m_id = df.ID;
            DependentFrameElement_Data element_data;
            foreach (DependentFrameElement element in df.Elements)
            {
                element_data = new DependentFrameElement_Data(element);
                element_data.ParentID = m_id;    //修改为当前的ID
                data_elems.Add(element_data);
            }

            sidespace = df.SideSpaces;
            penFrame = Auxi_Common.PenCopy(df.Pen);
            m_title = string.Copy(df.Title);
            alignment = df.TitleAlignment;
            m_titlespace = df.TitleSpace;
            m_font = df.Font;
            clrTitle = df.TitleColor;
        }

        //一般构造
        public DependentFrame_Data(long iden, List<DependentFrameElement_Data> elems, int[] spaces, Pen pen, string str, StringAlignment align, int strspace, Font fnt, Color clrstr)
        {
            // The caller's list itself is kept, not a copy, so later changes to it show up here. A
            // null list throws in the foreach below.
            m_id = iden;
            data_elems = elems;
            foreach (DependentFrameElement_Data element_data in elems)
            {
                element_data.ParentID = m_id;        //修改为当前的ID
            }
            sidespace = spaces;
            penFrame = pen;
            m_title = str;
            alignment = align;
            m_titlespace = strspace;
            m_font = fnt;
            clrTitle = clrstr;
        }


        //版本号
        public int Version
        {
            get { return m_version; }
        }

        //ID
        public long ID
        {
            get { return m_id; }
            set 
            { 
                // Changing the ID also rewrites every child's ParentID, so the children keep
                // pointing at this frame.
                m_id = value;
                foreach(DependentFrameElement_Data element_data in data_elems)
                {
                    element_data.ParentID = m_id;        //修改为当前的ID
                }
            }
        }

        //子元素数组，对应于控件里面的子元素数组
        public List<DependentFrameElement_Data> Elements
        {
            // This is the live list: adding or removing through it changes ControlsNumber and what
            // the writers save.
            get { return data_elems; }
        }

        //DependentFrameElement数量
        public int ControlsNumber
        {
            get { return data_elems.Count; }
        }


        //四条边外的缩进尺寸
        public int[] SideSpaces
        {
            get { return sidespace; }
        }

        //钢笔
        public Pen Pen
        {
            get { return penFrame; }
            set { penFrame = value; }
        }

        //标题
        public string Title
        {
            get { return m_title; }
        }

        //标题对齐方式
        public StringAlignment TitleAlignment
        {
            get { return alignment; }
            set { alignment = value; }
        }

        //标题缩进尺寸
        public int TitleSpace
        {
            get { return m_titlespace; }
        }

        //标题字体
        public Font Font
        {
            get { return m_font; }
            set { m_font = value; }
        }

        //标题颜色
        public Color TitleColor
        {
            get { return clrTitle; }
            set { clrTitle = value; }
        }

        //设置注册表
        public void IntoRegistry(Microsoft.Win32.RegistryKey regkey, string name)
        {
            try
            {
                // Index layout, which FromRegistry depends on: 0 version, 1 id, 2-5 side spaces,
                // 6-9 pen ARGB, 10 pen width, 11 dash style, 12 title, 13 alignment, 14 title
                // space, 15-17 font name/size/style, 18-21 title ARGB, 22 child count.
                regkey.SetValue(name, new string[]{m_version.ToString(), m_id.ToString(), 
                        sidespace[0].ToString(), sidespace[1].ToString(), sidespace[2].ToString(), sidespace[3].ToString(),
                        penFrame.Color.A.ToString(), penFrame.Color.R.ToString(), penFrame.Color.G.ToString(), penFrame.Color.B.ToString(), 
                        penFrame.Width.ToString(), ((int)penFrame.DashStyle).ToString(),      
                        m_title, ((int)alignment).ToString(), m_titlespace.ToString(), 
                        m_font.Name.ToString(), m_font.SizeInPoints.ToString(), ((int)m_font.Style).ToString(), 
                        clrTitle.A.ToString(), clrTitle.R.ToString(), clrTitle.G.ToString(), clrTitle.B.ToString(), 
                        data_elems.Count.ToString()}, Microsoft.Win32.RegistryValueKind.MultiString);  //字符串形式，一共23项

                // Both columns share one array: with 3 children, types go to slots 0-2 and Visible
                // flags to slots 3-5, so slot i pairs with slot i + 3.
                string[] info = new string[2 * data_elems.Count];    //长度为2倍子节点数量
                int halfSubIndex = data_elems.Count;        //子元素数量
                for (int i = 0; i < data_elems.Count; i++)
                {
                    info[i] = ((int)data_elems[i].ElementType).ToString();     //ElementType
                    info[i + halfSubIndex] = data_elems[i].Visible.ToString();       //Visible
                }
                regkey.SetValue(name + "_Arrays", info, Microsoft.Win32.RegistryValueKind.MultiString); //ElementType和Visible数组的组合体

                // Each child is stored under its own value name made of the base name, a type tag
                // and its index, for example name_ElemCCD0 or name_ElemFCD1. The reader rebuilds
                // these names from the same index. Any element type other than CommentedControl
                // goes through FramedControl.
                for (int i = 0; i < data_elems.Count; i++)
                {
                    if (data_elems[i].ElementType == ElementType_DependentFrame.CommentedControl)
                    {
                        data_elems[i].CommentedControl.IntoRegistry(regkey, name + "_ElemCCD" + i.ToString());   //CommentedControl_Data
                    }
                    else
                    {
                        data_elems[i].FramedControl.IntoRegistry(regkey, name + "_ElemFCD" + i.ToString());   //SolitaryControl_Data
                    }
                }
            }
            catch { }
        }

        //从注册表读取数据
        public static DependentFrame_Data FromRegistry(Microsoft.Win32.RegistryKey regkey, string name)
        {
            try
            {
                string[] info = (string[])regkey.GetValue(name);
                // Fewer than 23 strings, a missing value or a different format number all give
                // null instead of a partial object.
                if (info != null && info.Length >= 23 && Convert.ToInt32(info[0]) == 605)
                {
                    long iden = Convert.ToInt64(info[1]);
                    // Reads the pen from index 6 onward, matching the ARGB, width and dash-style
                    // slots written by IntoRegistry.
                    Pen pen = Auxi_Convert.ToPen(info, 6);      //从7开始
                    int arrayLength = Convert.ToInt32(info[22]);
                    //Array数组
                    string[] array = (string[])regkey.GetValue(name + "_Arrays");
                    // The arrays value must hold exactly two entries per child. For example, a
                    // count of 3 needs 6 strings.
                    if (array.Length != 2 * arrayLength)
                    {
                        return null;
                    }

                    List<DependentFrameElement_Data> subelements = new List<DependentFrameElement_Data>();
                    // If any single child fails to load, the whole frame gives null instead of a
                    // frame with fewer children.
                    for (int i = 0; i < arrayLength; i++)
                    {
                        ElementType_DependentFrame eltype = (ElementType_DependentFrame)Convert.ToInt32(array[i]);
                        bool visible = Convert.ToBoolean(array[i + arrayLength]);
                        DependentFrameElement_Data data_subelement = null;
                        if (eltype == ElementType_DependentFrame.CommentedControl)
                        {
                            CommentedControl_Data data_comment = CommentedControl_Data.FromRegistry(regkey, name + "_ElemCCD" + i.ToString());
                            if (data_comment == null)
                            {
                                return null;
                            }
                            data_subelement = new DependentFrameElement_Data(data_comment);
                        }
                        else
                        {
                            SolitaryControl_Data data_solitary = SolitaryControl_Data.FromRegistry(regkey, name + "_ElemFCD" + i.ToString());
                            if (data_solitary == null)
                            {
                                return null;
                            }
                            data_subelement = new DependentFrameElement_Data(data_solitary);
                        }
                        if (data_subelement != null)
                        {
                            data_subelement.ParentID = iden;
                            data_subelement.Visible = visible;
                            subelements.Add(data_subelement);
                        }
                    }

                    // The general constructor sets each child's ParentID to iden again. Font
                    // starts at slot 15 and title color at slot 18, as in the writer's layout.
                    return new DependentFrame_Data(iden, subelements, 
                        new int[] { Convert.ToInt32(info[2]), Convert.ToInt32(info[3]), Convert.ToInt32(info[4]), Convert.ToInt32(info[5]) }, 
                        pen, info[12], (StringAlignment)Convert.ToInt32(info[13]), Convert.ToInt32(info[14]), 
                        Auxi_Convert.ToFont(info, 15), Auxi_Convert.ToColor(info, 18));  //从18开始ToColor
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        //存入文件
        public void IntoFile(System.IO.BinaryWriter bw)
        {
            try
            {
                // The field order here must match FromFile exactly, because the binary stream
                // carries no field names.
                bw.Write(m_version);
                bw.Write(m_id);
                bw.Write(sidespace[0]);
                bw.Write(sidespace[1]);
                bw.Write(sidespace[2]);
                bw.Write(sidespace[3]);
                Auxi_IO.Write_Pen(bw, penFrame);
                bw.Write(m_title);
                bw.Write((int)alignment);
                bw.Write(m_titlespace);
                // The font is written through the Font property, which returns m_font.
                Auxi_IO.Write_Font(bw, Font);
                Auxi_IO.Write_Color(bw, clrTitle);

                // The count comes first, then all element types, then all Visible flags, then each
                // child's full record in the same order. FromFile reads them back in these same
                // passes.
                bw.Write(data_elems.Count);       //元素数量
                //Array
                for (int i = 0; i < data_elems.Count; i++)
                {
                    bw.Write((int)data_elems[i].ElementType);
                }
                for (int i = 0; i < data_elems.Count; i++)
                {
                    bw.Write(data_elems[i].Visible);
                }
                for (int i = 0; i < data_elems.Count; i++)
                {
                    if (data_elems[i].ElementType == ElementType_DependentFrame.CommentedControl)
                    {
                        data_elems[i].CommentedControl.IntoFile(bw);  //转存到文件
                    }
                    else
                    {
                        data_elems[i].FramedControl.IntoFile(bw); //转存到文件
                    }
                }
            }
            catch { }
        }

        //从文件读出
        public static DependentFrame_Data FromFile(System.IO.BinaryReader br)
        {
            try
            {
                // The 4-byte format number is consumed even when it does not match, so after a
                // null return the stream is no longer at the record's start.
                int version = br.ReadInt32();
                if (version != 605)
                {
                    return null;
                }
                long iden = br.ReadInt64();
                int[] sideSpaces = new int[] { br.ReadInt32(), br.ReadInt32(), br.ReadInt32(), br.ReadInt32() };
                Pen pen = Auxi_IO.Read_Pen(br);
                string str = br.ReadString();
                StringAlignment align = (StringAlignment)br.ReadInt32();
                int align_space = br.ReadInt32();
                Font font_string = Auxi_IO.Read_Font(br);
                Color clr_string = Auxi_IO.Read_Color(br);

                // A negative count makes the array allocation below throw, and the catch returns
                // null.
                int arrayLength = br.ReadInt32();
                //Array
                ElementType_DependentFrame[] eltypes = new ElementType_DependentFrame[arrayLength];
                for (int i = 0; i < arrayLength; i++)
                {
                    eltypes[i] = (ElementType_DependentFrame)br.ReadInt32();
                }
                bool[] visibles = new bool[arrayLength];
                for (int i = 0; i < arrayLength; i++)
                {
                    visibles[i] = br.ReadBoolean();
                }
                List<DependentFrameElement_Data> subelements = new List<DependentFrameElement_Data>();
                // Children are read in sequence from the same stream, so each child reader must
                // consume exactly its own bytes, or every later child is misread.
                for (int i = 0; i < arrayLength; i++)
                {
                    DependentFrameElement_Data data_subelement = null;
                    if (eltypes[i] == ElementType_DependentFrame.CommentedControl)
                    {
                        CommentedControl_Data data_comment = CommentedControl_Data.FromFile(br);
                        if (data_comment == null)
                        {
                            return null;
                        }
                        data_subelement = new DependentFrameElement_Data(data_comment);
                    }
                    else
                    {
                        SolitaryControl_Data data_solitary = SolitaryControl_Data.FromFile(br);
                        if (data_solitary == null)
                        {
                            return null;
                        }
                        data_subelement = new DependentFrameElement_Data(data_solitary);
                    }
                    if (data_subelement != null)
                    {
                        data_subelement.ParentID = iden;    //设置父级ID
                        data_subelement.Visible = visibles[i];    //设置Visible的值
                        subelements.Add(data_subelement);      //加入子项队列
                    }
                }

                // The general constructor keeps the new subelements list and the side-space array
                // as they are.
                return new DependentFrame_Data(iden, subelements, sideSpaces, pen, str, align, align_space, font_string, clr_string);
            }
            catch
            {
                // Any read failure, such as a stream that ends early, gives null. The stream
                // position is then left wherever the failing read stopped.
                return null;
            }
        }


    }







}

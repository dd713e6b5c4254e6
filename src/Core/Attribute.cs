/*
 * Declares attribute classes that put editing hints on fields, enums, classes or structs. Each one
 * only holds data: constructor arguments and settable properties are stored in private fields and
 * read back through properties, and none of them runs any other logic. Classes with no arguments,
 * such as Omit, TextArea, FixedArray and ShowEmptyArray, signal by being present at all. Where
 * AttributeUsage is given with AllowMultiple = true, the same attribute may be stacked on one
 * target. Where AttributeUsage is left out, the language defaults apply.
 */
using UnityEngine;
using System;

namespace Core {
    /// <summary>
    /// 进行属性标记，表示隐藏这个属性
    /// </summary>
    [AttributeUsage(
    AttributeTargets.Field |
    AttributeTargets.Enum,
    AllowMultiple = true)
    ]
    public class Omit : Attribute
    {
        /// <summary>
        /// Omit has no state, so all it can tell a reader is whether a field or enum carries it.
        /// </summary>
        public Omit()
        {

        }
    }

    /// <summary>
    /// 静态中文名设置
    /// </summary>
    [AttributeUsage(
    AttributeTargets.Class |
    AttributeTargets.Field,
    AllowMultiple = true)
    ]
    public class StaticCaption : Attribute
    {

        /// <summary>
        /// Holds the caption given to the constructor. A named argument can still replace it,
        /// because named properties are assigned after the constructor runs: [StaticCaption("a",
        /// Value = "b")] ends with "b".
        /// </summary>
        private string m_strCaption;

        public string Value
        {
            set { m_strCaption = value; }
            get { return m_strCaption; }
        }

        public StaticCaption(string strCaption)
        {
            m_strCaption = strCaption;
        }
    }



    /// <summary>
    /// 选择文件类型
    /// </summary>
    [AttributeUsage(
    AttributeTargets.Field,
    AllowMultiple = true)
    ]
    public class SelectFile : Attribute
    {
        /// <summary>
        /// The constructor goes through the Value setter, so this one field is the only store of
        /// the file type, however it was supplied.
        /// </summary>
        FileType m_Type;

        public FileType Value
        {
            get
            {
                return m_Type;
            }
            set
            {
                m_Type = value;
            }
        }

        public SelectFile(FileType type)
        {
            this.Value = type;
        }
    }

    /// <summary>
    /// 文本区域编辑
    /// </summary>
   [AttributeUsage(
    AttributeTargets.Field,
    AllowMultiple = true)
    ]
    public class TextArea : Attribute
    {
        /// <summary>
        /// TextArea is a marker with no data, so it cannot carry sizes or other options.
        /// </summary>
        public TextArea()
        {

        }
    }

    /// <summary>
    /// 数组大小固定
    /// </summary>
    [AttributeUsage(
    AttributeTargets.Field,
    AllowMultiple = true)
    ]
    public class FixedArray : Attribute
    {
        /// <summary>
        /// FixedArray is a marker with no data; it carries no length, only the fact that it is
        /// present.
        /// </summary>
        public FixedArray()
        {

        }
        
    }

    [AttributeUsage(
    AttributeTargets.Field,
    AllowMultiple = true)
    ]
    public class Slider : Attribute
    {
        /// <summary>
        /// Min and Max are stored just as given. Nothing orders them, so Slider(10, 0) leaves Min
        /// at 10 and Max at 0.
        /// </summary>
        float m_fMin;
        float m_fMax;

        public float Min
        {
            get
            {
                return m_fMin;
            }
            set
            {
                m_fMin = value;
            }
        }
        public float Max
        {
            get
            {
                return m_fMax;
            }
            set
            {
                m_fMax = value;
            }
        }
        /// <summary>
        /// The arguments come in the order min, max, even though the body assigns Max first.
        /// </summary>
        public Slider(float fMin, float fMax)
        {
            this.Max = fMax;
            this.Min = fMin;
        }
    }

    [AttributeUsage(
    AttributeTargets.Class |
    AttributeTargets.Struct |
    AttributeTargets.Field,
    AllowMultiple = true)
    ]
    public class EditDetail : Attribute
    {
        /// <summary>
        /// The constructor leaves this null, and only SetEditor fills it, so GetEditor returns null
        /// until SetEditor has been called on that same instance.
        /// </summary>
        private DataEdit m_ed;

        public EditDetail()
        {

        }

        public void SetEditor(DataEdit ed)
        {
            m_ed = ed;
        }

        public DataEdit GetEditor()
        {
            return m_ed;
        }
    }

    [AttributeUsage(
    AttributeTargets.Class |
    AttributeTargets.Struct |
    AttributeTargets.Field,
    AllowMultiple = true)
    ]
    public class ShowEmptyArray : Attribute
    {
        /// <summary>
        /// ShowEmptyArray has no data; only its presence on a class, struct or field counts.
        /// </summary>
        public ShowEmptyArray()
        {

        }
    }

    /// <summary>
    /// 枚举互斥
    /// </summary>
    [AttributeUsage(
    AttributeTargets.Field,
    AllowMultiple = true)
    ]
    public class EnumMutex : Attribute
    {
        /// <summary>
        /// All three values are fixed by the constructor and have getters only, so they cannot be
        /// changed through named arguments.
        /// </summary>
        int m_id;
        int m_iValue;
        int m_iDefaultValue;

        public EnumMutex(int id, int iValue, int iDefaultValue)
        {
            m_id = id;
            m_iValue = iValue;
            m_iDefaultValue = iDefaultValue;
        }

        public int Id { get { return m_id; } }
        public int Value { get { return m_iValue; } }
        public int DefaultValue { get { return m_iDefaultValue; } }
    }

    [AttributeUsage(
    AttributeTargets.Field,
    AllowMultiple = true)
    ]
    class CacheSize : Attribute
    {
        /// <summary>
        /// The constructor sets only the id, so Size stays 0 unless it is assigned. With
        /// [CacheSize(1, Size = 8)], Id is 1 and Size is 8.
        /// </summary>
        int m_id;
        int m_iSize;

        public CacheSize(int id)
        {
            m_id = id;
        }

        public int Id { get { return m_id; } }
		public int Size { get { return m_iSize; } set { m_iSize = value; } }
    }

    [AttributeUsage(
    AttributeTargets.Field,
    AllowMultiple = true)
    ]
    class CacheArray : Attribute
    {
        /// <summary>
        /// This has the same shape as CacheSize: the id comes from the constructor, and Size
        /// defaults to 0 until a named argument or the setter gives it a value.
        /// </summary>
        int m_id;
        int m_iSize;

        public CacheArray(int id)
        {
            m_id = id;
        }

        public int Id { get { return m_id; } }
        public int Size { get { return m_iSize; } set { m_iSize = value; } }
    }

    /// <summary>
    /// With no AttributeUsage, the defaults apply: any target, at most one per target, and
    /// inherited. The enum type is kept as a Type object and exposed through EmType.
    /// </summary>
    class IntEnum : Attribute
    {
        Type m_emType;

        public IntEnum(Type emType)
        {
            m_emType = emType;
        }

        public Type EmType { get { return m_emType; } }
    }

    /// <summary>
    /// 按钮折叠
    /// </summary>
    class ButtonFoldout : Attribute
    {
        /// <summary>
        /// Also left with the default usage, so it can go on any target, but only once.
        /// </summary>
        public ButtonFoldout()
        {

        }
    }

    /// <summary>
    /// AllowMultiple is not set here, so it defaults to false and a field can carry only one
    /// ReadOnly.
    /// </summary>
    [AttributeUsage(
    AttributeTargets.Field
    )]
    class ReadOnly : Attribute
    {
        public ReadOnly(bool bShowTipe)
        {
            m_bShowTip = bShowTipe;
        }
        bool m_bShowTip;

        /// <summary>
        /// There is a getter only, so ShowTip is fixed by the constructor argument and cannot be
        /// set as a named argument.
        /// </summary>
        public bool ShowTip
        {
            get
            {
                return m_bShowTip;
            }
        }
    }
}

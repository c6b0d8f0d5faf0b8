/*
 * Stores a character value raw and applies the parent's effects when it is read. Writing a number
 * shifts the raw value so that the effective value lands on what was written.
 */
using Newtonsoft.Json;

namespace WFRP_Character_Sheet
{
    /// <summary>
    /// A named value of a character. Value is the stored value with the character's effects on top.
    /// </summary>
    public class Property<T>
    {
        public string Name { get; set; }

        public T UnmodifiedValue { get; set; }

        [JsonIgnore]
        public Character Parent { get; set; }

        public Property() { }

        public Property(string name, Character parent, T value)
        {
            Name = name;
            Parent = parent;
            UnmodifiedValue = value;
        }

        [JsonIgnore]
        public T Value
        {
            // With no parent, the raw value is returned unchanged.
            get { return Parent == null ? UnmodifiedValue : Parent.GetEffectModifiers(Name, UnmodifiedValue); }
            set
            {
                // Raw 30 with a +10 effect reads as 40; setting Value to 41 stores 30 + 41 - 40 =
                // 31. Values that are neither int nor double are stored raw.
                if (value is int || value is double)
                    UnmodifiedValue = (T)Convert.ChangeType(Convert.ToDouble(UnmodifiedValue) + Convert.ToDouble(value) - Convert.ToDouble(Value), typeof(T));
                else
                    UnmodifiedValue = value;
            }
        }

        public void AddParent(Character parent)
        {
            Parent = parent;
        }

        public static implicit operator T(Property<T> property)
        {
            // A null property converts to default(T) instead of throwing.
            return property == null ? default : property.Value;
        }

        public override string ToString()
        {
            return Value?.ToString();
        }
    }
}

/*
 * Maps between enum values and text. GetEnum picks the enum value whose name ends with the given
 * text, ignoring case and surrounding spaces. GetDisplayItemForEnum pairs a value with display
 * text looked up in the enum resources, falling back to the value's own name.
 */
namespace Nokia.CareSuite.PlugIns.PapiAudioLoopbackTest
{
    using System;
    using System.Globalization;
    using Nokia.CareSuite.PlugIns.PapiAudioLoopbackTest.Properties;

    internal static class EnumHelper
    {
        public static DisplayItem GetDisplayItemForEnum<T>(T item)
        {
            return new DisplayItem(GetDisplayNameForEnum(item), item);
        }

        public static T GetEnum<T>(string text)
        {
            var names = Enum.GetNames(typeof(T));
            foreach (string name in names)
            {
                // Matching is by suffix, so a short text can fit several names, and the first name
                // returned by Enum.GetNames wins.
                if (name.ToLower(CultureInfo.InvariantCulture).Trim().EndsWith(text.ToLower(CultureInfo.InvariantCulture).Trim()))
                {
                    return (T)Enum.Parse(typeof(T), name);
                }
            }

            throw new ArgumentException("Invalid text parameter");
        }

        private static string GetDisplayNameForEnum<T>(T value)
        {
            // The resource key is the value's whole name, less an "Enum" prefix where there is one.
            int start = value.ToString().IndexOf("Enum") == 0 ? 4 : 0;
            string displayName = SystemContext.Instance.GetString(EnumResources.ResourceManager, value.ToString().Substring(start));
            // A missing or empty resource falls back to the value's name, so a value without a
            // label still shows.
            if (string.IsNullOrEmpty(displayName))
            {
                displayName = value.ToString();
            }

            return displayName;
        }
    }
}

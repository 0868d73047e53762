using System.Drawing;

namespace Siemens.Drawing {
/// <summary>
/// <para>ColorUtilities</para>
/// <para>Collection of C# modul functions for color tasks.</para>
/// <para>Includes converting string to/from color.</para>
/// </summary>
public class ColorUtilities {
    
/// <summary>
/// <para>StringFromColor</para>
/// <para>Creates string description from a given color. Usually formats a string like "255; 100; 0"</para>
/// <para>B. If the color is a named color, it returns the named color.</para>
/// <para>C. Otherwise, it creates a string in the format: "RED; GREEN; BLUE".</para>
/// </summary>
/// <param name="color"> Color to be converted </param>
/// <returns> The string described above. </returns>
public static string StringFromColor(Color color) {
    // B
    if (color.IsNamedColor) return color.Name;
    // C
    return color.R.ToString() 
       + "; " + color.G.ToString()
       + "; " + color.B.ToString();
}


/// <summary>
/// <para>RealColorFromString</para>
/// <para>Used to secure reverse functionality of <see cref="StringFromColor(Color)" /></para>
/// <para>Takes a string and generates a color out of it. As color the default color is used if string is null</para>
/// <para>A. There is a simple check for comment bracket markups: Should the string contain a "[" and "]" the analysis is done within these markups</para>
/// <para>B. Trying to find if string is known color name. If so: Return</para>
/// <para>C. If string is not a known color name: Try to get ARGB values from string. Should the alpha value be left out, assume 255.</para>
/// <para>D. Color is generated from the values that could be interpreted.</para>
/// </summary>
/// <param name="color">String from which to construct the color.</param>
/// <param name="colorDefault">Color to be returned, should the string be null.</param>
/// <returns>Color reconstructed from the string <see cref="StringFromColor(Color)" /> would have created.</returns>
public static Color RealColorFromString(string color) {
    // Black is the fallback for null input.
    return RealColorFromString(color, Color.Black);
}
public static Color RealColorFromString(string color, Color colorDefault) {
    // Only null gives the default. An empty or unreadable string goes on and usually ends as
    // opaque black.
    if (color == null) {
        return colorDefault;
    }

    // A // Supports texts like "Red [Red]" or "Red [Color.Red]" 
    int iIndexStart = color.IndexOf("[");
    int iIndexEnd = color.IndexOf("]");
    if ( (iIndexStart != -1) && (iIndexEnd != -1) && (iIndexStart < iIndexEnd) ) {
        // Cut off sections
        iIndexStart++;
        iIndexEnd--;
        // For "Red [Color.Red]", the start moves past '[' and the end moves before ']', so the
        // length end - start + 1 keeps just "Color.Red".
        color = color.Substring(iIndexStart, iIndexEnd - iIndexStart + 1);
    }
    
    Color colorParsed;
    // B Is it possible to just "parse" the color? This works for colors like "Red" or "Orange", not for "255; 100; 0".
    colorParsed = Color.FromName(color);
    // Color.FromName does not fail on an unknown name. It returns a colour whose ARGB value is 0,
    // so a zero value sends the text to numeric parsing.
    if (colorParsed == Color.Transparent || colorParsed == Color.Empty || colorParsed.ToArgb() == 0) {
        // C Color seems to have ARGB values, so parse them together.
        string[] args = color.Split(new char[]{';',',',':','.'},4);
        int red = 0;
        int green = 0;
        int blue = 0;
        int alpha = 255;
        for (int i = 0; i < args.Length; i++) {
            args[i] = args[i].Trim(); // It could be like "0; 255; 255; 255"
            // A part that cannot be converted keeps its default (0 for the colours, 255 for
            // alpha), and the other parts are still read.
            try {
                // A more detailed look at it: If there is no alpha value (e.g. "0; 255; 255"), assume alpha = 255.... split(,,,4)
                if (args.Length <= 3) {
                    switch(i) {
                        case 0: red = System.Convert.ToInt32(args[i], 10); break;
                        case 1: green = System.Convert.ToInt32(args[i], 10); break;
                        case 2: blue = System.Convert.ToInt32(args[i], 10); break;
                    }
                }
                else {
                    switch(i) {
                        case 0: alpha = System.Convert.ToInt32(args[i], 10); break;
                        case 1: red = System.Convert.ToInt32(args[i], 10); break;
                        case 2: green = System.Convert.ToInt32(args[i], 10); break;
                        case 3: blue = System.Convert.ToInt32(args[i], 10); break;
                    }
                }
            } 
            catch {
            }
        }
        // Alpha
        if (alpha < 0) alpha = 0;
        // Color.FromArgb throws outside 0..255, so every component is clamped. For example, "300;
        // -5; 0" gives R255 G0 B0.
        if (alpha > 255) alpha = 255;
        // Red
        if (red < 0) red = 0;
        if (red > 255) red = 255;
        // Green
        if (green < 0) green = 0;
        if (green > 255) green = 255;
        // Blue
        if (blue < 0) blue = 0;
        if (blue > 255) blue = 255;
        // D Colos is constructed
        return Color.FromArgb(alpha, red, green, blue);
    }
    return colorParsed;
}

}
}

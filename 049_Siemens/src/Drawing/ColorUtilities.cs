/*
 * Converts System.Drawing colors to and from text: StringFromColor writes a known name or "R; G;
 * B", and RealColorFromString reads names, the bracketed Color.ToString form and separated
 * numbers. The default color is returned only for null input.
 */
using System;
using Siemens.Runtime;

namespace Siemens.Drawing {
  public class ColorUtilities {
        public static string StringFromColor(System.Drawing.Color color) {
            if ( color.IsNamedColor )
                return color.Name;
            // Alpha is not written, so RealColorFromString reads such a string back as fully
            // opaque.
            return color.R.ToString() + "; " + color.G.ToString() + "; " + color.B.ToString();
        }
        public static System.Drawing.Color RealColorFromString(string color) {
            return RealColorFromString(color, System.Drawing.Color.Black);
        }
        public static System.Drawing.Color RealColorFromString(string color, System.Drawing.Color colorDefault) {
            if( color == null )
                return colorDefault;
            // Keeps only the text between the first '[' and ']', e.g. "Color [Red]": iStart 6 and
            // iStop 10 become 7 and 9, giving Substring(7, 3) = "Red".
            int iStart = color.IndexOf("[");
            int iStop = color.IndexOf("]");
            if( (iStart != -1) && (iStop != -1) && (iStart < iStop) )
            {
                iStart++;
                iStop--;
                color = color.Substring(iStart,iStop-iStart+1);
            }
            System.Drawing.Color colorPresumable = System.Drawing.Color.FromName(color);
            // A name unknown to FromName yields a color with ARGB 0, so only a real named color
            // returns here; any other text is parsed as numbers below.
            if( colorPresumable != System.Drawing.Color.Transparent && colorPresumable != System.Drawing.Color.Empty && colorPresumable.ToArgb() != 0 )
                return colorPresumable;
            // inkl. Alpha Channel
            string[] sSplit = color.Split(new char[] { ';', ',', ':', '.'},4);
            int iR, iG, iB, iA;
            iA = 255;
            iR = iG = iB = 0;
            // At most four parts: four give A, R, G, B and fewer give R, G, B, e.g. "255; 128; 0"
            // becomes R 255, G 128, B 0 with alpha 255. A part that does not parse leaves its
            // channel at 0, or alpha at 255.
            for( int i = 0; i < sSplit.Length; i++ ) {
                sSplit[i] = (sSplit[i] as string).Trim();
                try {
                    if( sSplit.Length > 3 ) {
                        switch( i ) {
                            case 0: iA = Convert.ToInt32(sSplit[i],10); break;
                            case 1: iR = Convert.ToInt32(sSplit[i],10); break;
                            case 2: iG = Convert.ToInt32(sSplit[i],10); break;
                            case 3: iB = Convert.ToInt32(sSplit[i],10); break;
                        }
                    } else {
                        switch( i ) {
                            case 0: iR = Convert.ToInt32(sSplit[i],10); break;
                            case 1: iG = Convert.ToInt32(sSplit[i],10); break;
                            case 2: iB = Convert.ToInt32(sSplit[i],10); break;
                        }
                    }
                } catch {
                    // keine Aktion
                }
            }
            // Clamped to 0..255 because FromArgb throws for values outside a byte.
            if( iA < 0 ) iA = 0;
            if( iA > 255 ) iA = 255;
            if( iR < 0 ) iR = 0;
            if( iR > 255 ) iR = 255;
            if( iG < 0 ) iG = 0;
            if( iG > 255 ) iG = 255;
            if( iB < 0 ) iB = 0;
            if( iB > 255 ) iB = 255;
            return System.Drawing.Color.FromArgb(iA,iR,iG,iB);
        }
    }
}

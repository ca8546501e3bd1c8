/*
 * Converts an integer up to 9999 into a Roman numeral by splitting it into decimal digits and
 * appending a fixed string for each, thousands first.
 */
using UnityEngine;

public class NumberToRome {

    public static string translate(int sayi)
    {
        string romaRakam = string.Empty;
        int binler, yuzler, onlar, birler;

        // For 1987 the digits are binler 1, yuzler 9, onlar 8, birler 7, which the switches turn
        // into M, CM, LXXX and VII, giving MCMLXXXVII.
        binler = sayi / 1000;
        yuzler = (sayi % 1000) / 100;
        onlar = ((sayi % 1000) % 100) / 10;
        birler = ((sayi % 1000) % 100) % 10;
        // A zero digit matches no case and adds nothing, so 0 returns an empty string; a negative
        // input, whose digits are all zero or negative, also returns an empty string.
        if (sayi <= 9999)
        {
            switch (binler)
            {
                case 1: romaRakam += "M"; break;
                case 2: romaRakam += "MM"; break;
                case 3: romaRakam += "MMM"; break;
                case 4: romaRakam += "Mv"; break;
                case 5: romaRakam += "v"; break;
                case 6: romaRakam += "vM"; break;
                case 7: romaRakam += "vMM"; break;
                case 8: romaRakam += "vMMM"; break;
                case 9: romaRakam += "Mx"; break;

            }
            switch (yuzler)
            {
                case 1: romaRakam += "C"; break;
                case 2: romaRakam += "CC"; break;
                case 3: romaRakam += "CCC"; break;
                case 4: romaRakam += "CD"; break;
                case 5: romaRakam += "D"; break;
                case 6: romaRakam += "DC"; break;
                case 7: romaRakam += "DCC"; break;
                case 8: romaRakam += "DCCC"; break;
                case 9: romaRakam += "CM"; break;
            }
            switch (onlar)
            {
                case 1: romaRakam += "X"; break;
                case 2: romaRakam += "XX"; break;
                case 3: romaRakam += "XXX"; break;
                case 4: romaRakam += "XL"; break;
                case 5: romaRakam += "L"; break;
                case 6: romaRakam += "LX"; break;
                case 7: romaRakam += "LXX"; break;
                case 8: romaRakam += "LXXX"; break;
                case 9: romaRakam += "XC"; break;

            }
            switch (birler)
            {
                case 1: romaRakam += "I"; break;
                case 2: romaRakam += "II"; break;
                case 3: romaRakam += "III"; break;
                case 4: romaRakam += "IV"; break;
                case 5: romaRakam += "V"; break;
                case 6: romaRakam += "VI"; break;
                case 7: romaRakam += "VII"; break;
                case 8: romaRakam += "VIII"; break;
                case 9: romaRakam += "IX"; break;

            }
            return (romaRakam);
        }
        else
        {
            // Inputs of 10000 or more log a message and return null, so callers must handle null.
            Debug.Log("Lütfen 1- 10.000 arasında sayi girişi yapınız");
            return null;
        }
    }
}

/*
 * Turns four OCR text fields into HP, MP and FP current/maximum pairs, an EXP percentage and a
 * time in seconds, and formats them as one multi-line text block.
 */
using System;
using System.Linq;

public class OCRReslt
{
    public Int32 HPMax;
    public Int32 HP;

    public Int32 MPMax;
    public Int32 MP;

    public Int32 FP;
    public Int32 FPMax;
    public Double EXP;

    public Double TIME;

    /// <summary>
    /// Entries 0 to 2 must read "current/max" and entry 3 a number with an optional trailing %. An
    /// unparsable part stays 0, and a null array leaves every field 0.
    /// </summary>
    public OCRReslt(String[] ocr = null, long time = 0)
    {
        if (ocr == null) return;

        var hpmpfp = ocr
            .Select(_ => _.Split('/'));
        
        Int32.TryParse(hpmpfp.ElementAt(0)[0], out HP);
        Int32.TryParse(hpmpfp.ElementAt(0)[1], out HPMax);

        Int32.TryParse(hpmpfp.ElementAt(1)[0], out MP);
        Int32.TryParse(hpmpfp.ElementAt(1)[1], out MPMax);

        Int32.TryParse(hpmpfp.ElementAt(2)[0], out FP);
        Int32.TryParse(hpmpfp.ElementAt(2)[1], out FPMax);

        Double.TryParse(hpmpfp.ElementAt(3)[0].TrimEnd('%'), out EXP);
        // Milliseconds to seconds, so 1500 becomes 1.5.
        TIME = time / 1000.0;
    }

    public override string ToString()
    {
        return String.Join("\n", new String[]{
            String.Format("HP  {0} / {1}", HP, HPMax),
            String.Format("MP  {0} / {1}", MP, MPMax),
            String.Format("FP  {0} / {1}", FP, FPMax),
            String.Format("EXP {0}", EXP),
            String.Format("Time: {0}", TIME.ToString("0.000 sec")),
        });
    }
}

/*
 * Shows an integer on a row of CounterDigit objects, with Digits[0] as the ones place and higher
 * indices for higher places. rollTo animates only the places that change, setNumber swaps glyphs
 * at once, and rollOut empties every place. begin links each digit back here, so that a digit that
 * finishes rolling can call digitsChanged. digitsChanged recomputes the offset that centres the
 * used digits, and when Autocenter is on, process slides DigitsGroup toward that offset every
 * frame.
 */
using UnityEngine;

public class Counter : Proto
{
    public CounterDigit[] Digits;
    public Transform DigitsGroup;
    public bool Autocenter;
    
    public float AutocenterSpeed = 1.0f;
    
    /// <summary>
    /// The centred position as an offset from this transform's x; digitsChanged sets it and
    /// centerDigits moves toward it.
    /// </summary>
    float OffsetX;
    int Number;

    public override void begin()
    {
        foreach (CounterDigit digit in Digits)
        {
            digit.ParentCounter = this;
        }
    }

    public override void process()
    {
        if (Autocenter)
            centerDigits();
    }

    public void reset()
    {
        foreach (CounterDigit digit in Digits)
        {
            digit.reset();
        }

        Number = 0;
        OffsetX = 0;
        DigitsGroup.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
    }

    public void rollTo(int n)
    {
        int num = n;
        int oldnum = Number;

        foreach (CounterDigit digit in Digits)
        {
            // A place rolls when its value changes or it shows the empty glyph, so rolling 123 to
            // 130 rolls the ones and tens but not the hundreds. After rollOut, Number is -1, so
            // every empty digit rolls.
            if (num % 10 != oldnum % 10 || digit.empty())
                digit.rollTo(num % 10);
            num /= 10;
            oldnum /= 10;
        }

        Number = n;

        // Places at or above the new length roll out to empty. Going from 1000 to 99 rolls out
        // indices 2 and 3, overriding the zero the loop above started on index 3.
        for (int i = length(); i < Digits.Length; i++) {
            Digits[i].rollOut();
        }
    }

    public void rollOut()
    {
        foreach (CounterDigit digit in Digits)
        {
            digit.rollOut();
        }
        Number = -1;
    }

    public void setNumber(int n)
    {
        Number = n;

        foreach (CounterDigit digit in Digits)
        {
            // Every place gets a glyph, so with three digits the number 5 shows as 005; nothing
            // rolls or recentres.
            digit.setDigit(n % 10);
            n /= 10;
        }
    }

    /// <summary>
    /// Called when a digit finishes rolling; the centre runs from the highest used digit's left
    /// edge (the last digit when the number is longer) to the ones digit's right edge.
    /// </summary>
    public void digitsChanged()
    {
        if (Autocenter) {
            // With Number 42 the length is 2. If Digits[1]'s left edge is -1, Digits[0]'s right
            // edge is 1 and DigitsGroup is at 0.5, then the centre is 0 and OffsetX is 0.5.
            float min = Digits[System.Math.Min(length(), Digits.Length) - 1].min();
            float max = Digits[0].max();
            float center = min + (max - min) / 2;
            OffsetX = DigitsGroup.position.x - center;
        }
    }

    int length()
    {
        // Counts the characters of the decimal text, so 0 gives 1 and -1 gives 2.
        return (string.Empty + Number).Length;
    }

    void centerDigits()
    {
        // Moves at AutocenterSpeed units per second and clamps on overshoot; at speed 1 and a 0.02
        // s frame, each step is 0.02.
        if (DigitsGroup.position.x > transform.position.x + OffsetX) {
            DigitsGroup.position = new Vector3(DigitsGroup.position.x - Time.deltaTime * AutocenterSpeed, DigitsGroup.position.y, DigitsGroup.position.z);

            if (DigitsGroup.position.x < transform.position.x + OffsetX) {
                DigitsGroup.position = new Vector3(transform.position.x + OffsetX, DigitsGroup.position.y, DigitsGroup.position.z);
            }
        } else if (DigitsGroup.position.x < transform.position.x + OffsetX) {
            DigitsGroup.position = new Vector3(DigitsGroup.position.x + Time.deltaTime * AutocenterSpeed, DigitsGroup.position.y, DigitsGroup.position.z);
            
            if (DigitsGroup.position.x > transform.position.x + OffsetX) {
                DigitsGroup.position = new Vector3(transform.position.x + OffsetX, DigitsGroup.position.y, DigitsGroup.position.z);
            }
        }
    }

    public void _center()
    {
        digitsChanged();
        DigitsGroup.position = new Vector3(transform.position.x + OffsetX, DigitsGroup.position.y, DigitsGroup.position.z);
    }
}

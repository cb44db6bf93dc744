/*
 * Shows an on-screen log of text lines. print instantiates a line from LinePrefab, parents it
 * under the "Lines" child and trims the list to LinesCapacity. It then stacks the lines downward
 * from that child. The Lines list is ordered oldest first. While AutoScroll is on, the oldest line
 * is dropped each AutoScrollStep seconds after the last print, and the rest move up.
 */
using UnityEngine;
using System.Collections.Generic;

public class AxLog : MonoBehaviour
{
    public bool LogEnabled = true;
    public float FontSize = 1.0f;
    public int LinesCapacity = 3;
    public AxLogLine LinePrefab;
    public bool AutoScroll = true;
    public float AutoScrollStep = 3.0f;
    private List<AxLogLine> Lines = new List<AxLogLine>();
    private Transform LinesGroup;
    private float ScrollStepTime;

	void Awake()
    {
        // The object needs a direct child named "Lines"; every line is parented and positioned
        // relative to it.
        LinesGroup = transform.FindChild("Lines");
	}
	
	void Start()
    {
	}
	
	void Update()
    {
        // The timer only counts down while lines exist, so an empty log never scrolls.
        if (AutoScroll && Lines.Count > 0)
        {
            ScrollStepTime -= Time.deltaTime;
            if (ScrollStepTime <= 0)
            {
                ScrollStepTime = AutoScrollStep;
                removeTopLine();
                updateLinesPosition();
            }
        }
	}

    // col is a rgba hex uint.
    public void print(string text, uint col = (uint)Dbg.LogLineColor.Default)
    {
        if (!LogEnabled)
            return;

        // col packs red, green, blue and alpha from the high byte down, so 0x00FF00FF gives opaque
        // green.
        AxLogLine line = createEmptyLine();
        line.setFontSize(FontSize);
        line.setText(text);
        line.setColor(com.col.Color32FromInt((int)col));
        addLineToQueue(line);
        trimQueueToCapacity();
        updateLinesPosition();
        // Restarting the timer gives the newest line a full step before the oldest line is
        // scrolled away.
        ScrollStepTime = AutoScrollStep;
    }

    private AxLogLine createEmptyLine()
    {
        AxLogLine line = ((GameObject)Instantiate(LinePrefab.gameObject)).GetComponent<AxLogLine>();
        return line;
    }

    private void addLineToQueue(AxLogLine line)
    {
        line.transform.parent = LinesGroup;
        Lines.Add(line);
    }

    private void trimQueueToCapacity()
    {
        // With capacity 3, a fourth print leaves four lines, and the oldest is removed here.
        while (Lines.Count > LinesCapacity)
            removeTopLine();
    }

    private void removeTopLine()
    {
        // Index 0 is the oldest line, so scrolling and trimming both drop from the top.
        Destroy(Lines[0].gameObject);
        Lines.RemoveAt(0);
    }

    private void updateLinesPosition()
    {
        // Lines stack downward by each one's rendered height: with heights 0.5 and 0.4, the y
        // offsets are 0, -0.5 and -0.9.
        float h = 0;
        foreach (AxLogLine line in Lines)
        {
            line.transform.position = new Vector3(LinesGroup.transform.position.x, LinesGroup.transform.position.y + h, LinesGroup.transform.position.z);
            h -= line.getHeight();
        }
    }
}

/*
 * Lays out integer ranges end to end. IndexedFragRange takes one length per range, creates each
 * Range and chains it after the previous one with AttachToEnd. AttachToEnd moves the new range so
 * its start equals the previous range's Last, then resets its First and Last to its shifted
 * bounds. Range keeps min and max as bounds, with First and Last as a value window clamped to
 * them, and prev and next links between neighbours.
 */
using System.Collections.Generic;
using UnityEngine;

public struct IndexedFragRange
{
	List<Range> ranges;

	public IndexedFragRange(params int[] units) {
		ranges = new List<Range>();

		int shift = 0;
		Range prev = null;
		for(int i = 0; i < units.Length; i++)
		{
			Range current = new Range(shift, shift + units[i]);
			ranges.Add(current);
			if(i > 0)
			{
				prev.AttachToEnd(current);
			}
			// For units 3 and 2, the second range is built as 4..6, then AttachToEnd shifts it by
			// 3 - 4 = -1 to 3..5, so neighbours share their boundary value.
			shift += units[i] + 1;
			prev = current;
		}
	}

	public Range GetRange(int index)
	{
		return ranges[index];
	}

	public void Trace()
	{
	}
}

[System.Serializable]
public class Range
{
	public int min;
	public int max;

	int firstVal;
	int lastVal;

	Range prev;
	Range next;

	public Range(int min, int max)
	{
		this.min = min;
		this.max = max;
		firstVal = min;
		lastVal = max;
	}

	public Range(int min, int max, int first, int last) : this(min, max)
	{
		firstVal = first;
		lastVal = last;
		Clamp();
	}

	public Range Prev
	{
		get { return prev; }
	}

	public Range Next
	{
		get { return next; }
	}

	public int First
	{
		get { return firstVal; }
		set
		{
			firstVal = value;
			Clamp();
		}
	}

	public int Last
	{
		get { return lastVal; }
		set
		{
			lastVal = value;
			Clamp();
		}
	}

	public int Max
	{
		get { return max; }
	}

	public int Min
	{
		get { return min; }
	}

	public int Length
	{
		get { return lastVal - firstVal; }
	}

	/// <summary>
	/// Only raises First to min and lowers Last to max; a First above max or a Last below min is
	/// left as is.
	/// </summary>
	void Clamp()
	{
		if(firstVal < min)
		{
			firstVal = min;
		}
		if(lastVal > max)
		{
			lastVal = max;
		}
	}

	/// <summary>
	/// Moves the bounds only; First and Last keep their values, which is why AttachToEnd resets
	/// them afterwards.
	/// </summary>
	public void Shift(int shiftBy)
	{
		max += shiftBy;
		min += shiftBy;
	}

	public void AttachToFront(Range prev)
	{
		// Moves prev so that its min sits one prev.Length below this range's min.
		int newMin = min - prev.Length;
		prev.ShiftTo(newMin);
		prev.next = this;
		this.prev = prev;
	}

	public void AttachToEnd(Range next)
	{
		int shiftBy = Last - next.First;
		next.Shift(shiftBy);
		next.prev = this;
		this.next = next;
		next.First = next.Min;
		next.Last = next.max;
	}

	public void ShiftTo(int newMin)
	{
		int shiftBy = newMin - min;
		Shift(shiftBy);
	}
}

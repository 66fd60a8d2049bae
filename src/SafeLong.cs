/*
 * Keeps a long shifted by a random offset that Value hides.
 */
using System;

public class SafeLong {
	private long offset;
	private long value;

	public SafeLong() : this(0) { }

	public SafeLong(long value) {
		// Next's upper bound is exclusive, so offset lies in -1000..999.
		offset = new System.Random().Next (-1000, 1000);
		this.value = value + offset;
	}

	public long Value
	{
		get 
		{
			return value - offset;
		}

		set
		{
			this.value = value + offset;
		}
	}

	public override string ToString ()
	{
		return Value.ToString ();
	}
}

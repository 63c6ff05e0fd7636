/*
 * Static color banks from which traffic vehicles draw a random color. setUpColors must run before
 * getRandomColor, since the lists stay null until then. It fills the vivid and dark banks before
 * the any bank, because the any bank is built by copying both. Repeated entries are not removed,
 * so they raise the odds of drawing that color.
 */
using UnityEngine;
using System.Collections;

public static class VehicleColors
{
	/// <summary>
	/// Concatenation of the vivid and dark banks: 29 + 34 = 63 entries.
	/// </summary>
	private static ArrayList anyColors;
	private static ArrayList vividColors;
	private static ArrayList darkColors;
	
	public enum ColorChoice
	{
		ANY,
		VIVID,
		DARK,
	}
	
	/// <summary>
	/// Picks uniformly from the bank that matches colorChoice.
	/// </summary>
	public static Color getRandomColor(ColorChoice colorChoice)
	{
		// White is returned only for a choice outside the three enum values.
		Color c = new Color(1f,1f,1f,1f);
		
		if(colorChoice == ColorChoice.ANY)
		{
			// Integer Random.Range excludes its upper bound, so r is always a valid index for a
			// non-empty list.
			int r= Random.Range(0, anyColors.Count);
			c = (Color)anyColors[r];
		}
		else if(colorChoice == ColorChoice.VIVID)
		{
			int r= Random.Range(0, vividColors.Count);
			c = (Color)vividColors[r];
		}
		else if(colorChoice == ColorChoice.DARK)
		{
			int r= Random.Range(0, darkColors.Count);
			c = (Color)darkColors[r];
		}
		
		return c;
	}
	
	////  COLOR BANKS
	public static void setUpColors()
	{
		setUpVividColors();
		setUpDarkColors();
		setUpAnyColors();
	}
	
	/// <summary>
	/// Relies on vividColors and darkColors already being filled, which is why setUpColors calls it
	/// last.
	/// </summary>
	private static void setUpAnyColors()
	{
		anyColors = new ArrayList();
		
		foreach(Color c in vividColors)
		{
			anyColors.Add(c);
		}
		
		foreach(Color c in darkColors)
		{
			anyColors.Add(c);
		}
	}
	
	private static void setUpVividColors ()
	{
		vividColors = new ArrayList ();
		// 29 entries; the two greys (193,193,193) and (230,230,230) appear four times each, so 8
		// of 29 draws land on one of them.
		vividColors.Add (getColorFrom255 (255f, 255f, 255f));
		vividColors.Add (getColorFrom255 (245f, 245f, 245f));
		vividColors.Add (getColorFrom255 (255f, 171f, 0f));
		vividColors.Add (getColorFrom255 (193f, 193f, 193f));
		vividColors.Add (getColorFrom255 (230f, 230f, 230f));

		vividColors.Add (getColorFrom255 (159f, 199f, 0f));
		vividColors.Add (getColorFrom255 (0f, 199f, 179f));
		vividColors.Add (getColorFrom255 (195f, 58f, 0f));
		vividColors.Add (getColorFrom255 (255f, 196f, 0f));
		vividColors.Add (getColorFrom255 (255f, 230f, 0f));		
		vividColors.Add (getColorFrom255 (255f, 68f, 0f));
		vividColors.Add (getColorFrom255 (195f, 186f, 56f));
		vividColors.Add (getColorFrom255 (255f, 255f, 0f));
		vividColors.Add (getColorFrom255 (209f, 14f, 0f));
		vividColors.Add (getColorFrom255 (191f, 105f, 30f));
		vividColors.Add (getColorFrom255 (220f, 103f, 0f));
		vividColors.Add (getColorFrom255 (55f, 115f, 20f));
		vividColors.Add (getColorFrom255 (115f, 7f, 137f));
		vividColors.Add (getColorFrom255 (149f, 198f, 16f));
		vividColors.Add (getColorFrom255 (131f, 216f, 205f));
		vividColors.Add (getColorFrom255 (35f, 210f, 0f));
		vividColors.Add (getColorFrom255 (188f, 119f, 1f));
		vividColors.Add (getColorFrom255 (189f, 95f, 0f));
		vividColors.Add (getColorFrom255 (193f, 193f, 193f));
		vividColors.Add (getColorFrom255 (230f, 230f, 230f));
		vividColors.Add (getColorFrom255 (193f, 193f, 193f));
		vividColors.Add (getColorFrom255 (230f, 230f, 230f));
		vividColors.Add (getColorFrom255 (193f, 193f, 193f));
		vividColors.Add (getColorFrom255 (230f, 230f, 230f));


			
	}
	
	private static void setUpDarkColors ()
	{

		// 34 entries, several shared with the vivid bank; (120,120,120), (193,193,193),
		// (230,230,230), (195,186,56) and (55,115,20) are each listed twice.
		darkColors = new ArrayList ();
		
		
		
		////  COME FROM VIVID COLORS
		darkColors.Add (getColorFrom255 (255f, 255f, 255f));
		darkColors.Add (getColorFrom255 (245f, 245f, 245f));
		darkColors.Add (getColorFrom255 (225f, 225f, 225f));
		darkColors.Add (getColorFrom255 (180f, 30f, 30f));
		darkColors.Add (getColorFrom255 (131f, 78f, 42f));
		darkColors.Add (getColorFrom255 (255f, 171f, 0f));
		darkColors.Add (getColorFrom255 (193f, 193f, 193f));
		darkColors.Add (getColorFrom255 (150f, 150f, 150f));
		darkColors.Add (getColorFrom255 (120f, 120f, 120f));
		darkColors.Add (getColorFrom255 (120f, 120f, 120f));
		darkColors.Add (getColorFrom255 (75f, 75f, 75f));
		darkColors.Add (getColorFrom255 (195f, 186f, 56f));
		darkColors.Add (getColorFrom255 (55f, 115f, 20f));
		darkColors.Add (getColorFrom255 (114f, 66f, 18f));
		darkColors.Add (getColorFrom255 (121f, 98f, 75f));
		darkColors.Add (getColorFrom255 (6f, 91f, 122f));
		darkColors.Add (getColorFrom255 (74f, 41f, 94f));
		darkColors.Add (getColorFrom255 (10f, 74f, 94f));
		darkColors.Add (getColorFrom255 (104f, 94f, 6f));
		darkColors.Add (getColorFrom255 (104f, 32f, 6f));
		darkColors.Add (getColorFrom255 (154f, 15f, 0f));
		darkColors.Add (getColorFrom255 (16f, 101f, 138f));
		darkColors.Add (getColorFrom255 (141f, 141f, 8f));
		darkColors.Add (getColorFrom255 (255f, 68f, 0f));
		darkColors.Add (getColorFrom255 (195f, 186f, 56f));
		darkColors.Add (getColorFrom255 (255f, 255f, 0f));
		darkColors.Add (getColorFrom255 (209f, 14f, 0f));
		darkColors.Add (getColorFrom255 (191f, 105f, 30f));
		darkColors.Add (getColorFrom255 (220f, 103f, 0f));
		darkColors.Add (getColorFrom255 (55f, 115f, 20f));
		darkColors.Add (getColorFrom255 (193f, 193f, 193f));
		darkColors.Add (getColorFrom255 (230f, 230f, 230f));
		darkColors.Add (getColorFrom255 (193f, 193f, 193f));
		darkColors.Add (getColorFrom255 (230f, 230f, 230f));




	}
	
	private static Color getColorFrom255 (float r, float g, float b)
	{ //  THIS IS A HELPER CONTINUING FROM setUpColors ()
		// Maps 0-255 channels to Unity's 0-1 range with alpha 1, e.g. (255, 171, 0) becomes (1,
		// about 0.67, 0).
		return new Color (r / 255f, g / 255f, b / 255f, 1f);
	}
}

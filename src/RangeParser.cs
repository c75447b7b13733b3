/*
 * Turns a slide selection such as "1,3-5" into a sorted list of distinct slide numbers. Pars
 * strips spaces and rejects any character other than digits, hyphens and commas. GetCookedArray
 * then splits recursively at commas and expands hyphen ranges, and the list is sorted before
 * adjacent duplicates are dropped. Any parse failure shows a message box and yields null.
 */
using System;
using System.Windows.Forms;
using System.Collections;

namespace MelraRex
{
	/// <summary>
	/// to be able to convert a subset of slides
	/// </summary>
	internal class RangeParser
	{
		
		/// <summary>
		/// Example: " 3, 1-2,3" becomes "3,1-2,3", which collects 3,1,2,3, sorts to 1,2,3,3 and
		/// returns 1,2,3.
		/// </summary>
		public static ArrayList Pars(string args)
		{
			string ss = args.Replace(" ",""); // remove white spaces
			if(ValidateString(ss)== false)
			{
				MessageBox.Show("Invalid arguments in range...","MelraRex",MessageBoxButtons.OK,MessageBoxIcon.Information);
				return null ;
			}

			ArrayList arr= new ArrayList();
			try 
			{
				GetCookedArray(ref arr,ss);
				arr.Sort();
				RemoveDuplicates(ref arr);
			}
			catch 
			{
				MessageBox.Show("Invalid string of slides to convert.... ","MelraRex",MessageBoxButtons.OK,MessageBoxIcon.Information);
				return null ;
			}
			return arr;
		}

		/// <summary>
		/// Splits at the first comma and recurses on both sides. A piece with a hyphen is split
		/// only once, so "1-2-3" yields "2-3" as the upper bound and Convert throws, which Pars
		/// catches; an empty piece such as the tail of "5," throws the same way.
		/// </summary>
		private static void GetCookedArray(ref ArrayList arr,string input)
		{
			string [] s = new string[2];
			char [] chArr = new char[1];
			
			int  indexCommaFirst  ;
			int indexHyphenFirst;
			indexCommaFirst = input.IndexOf(',',0) ;
			indexHyphenFirst = input.IndexOf('-',0);
			
			if((indexCommaFirst == -1) && (indexHyphenFirst == -1))
				arr.Add(Convert.ToInt32(input));
			
			if((indexCommaFirst != -1) && (indexHyphenFirst == -1))
			{
				string remainder;
				string singlenum;
				int indexComma = input.IndexOf(",");
				singlenum = input.Substring(0,indexComma);
				remainder = input.Substring(indexComma+1);
				arr.Add(Convert.ToInt32(singlenum));
				GetCookedArray(ref arr ,remainder);
			}
			
			
			if((indexCommaFirst == -1) && (indexHyphenFirst != -1))
			{
				chArr[0] = '-';
				s= input.Split(chArr,2);	
				int num1 = Convert.ToInt32(s[0]);
				int num2 = Convert.ToInt32(s[1]);
				// Reversed bounds are accepted: "7-5" adds 5, 6, 7.
				if(num2 < num1) // swap 
				{
					int temp = num1;
					num1=num2 ;
					num2 = temp ;
				}
				
				addrange(arr,num1,num2);
			}

			if((indexCommaFirst != -1) && (indexHyphenFirst != -1))
			{
				string remainder,remainder2;
				int indexComma = input.IndexOf(",");
				remainder = input.Substring(0,indexComma);
				remainder2 = input.Substring(indexComma+1);
				GetCookedArray( ref  arr,remainder);
				GetCookedArray(ref arr, remainder2 );
			}
			

		}

		/// <summary>
		/// Relies on the earlier sort so that equal values sit next to each other. The i-- rechecks
		/// the same position after a removal, so three equal values collapse to one.
		/// </summary>
		private static void RemoveDuplicates(ref ArrayList arr)
		{
			
			
			{
				int a,b;
				for(int i = 0 ;i <arr.Count -1 ; i++)
				{
					a = (int) arr[i];
					b = (int) arr[i+1] ;
					if (a == b)
					{
						arr.Remove(b);
						i--;
					}
				}
			}
		}

		private static void addrange(ArrayList arr, int num1, int num2)
		{
			for(int i = num1 ; i<= num2 ; i++)
			{
				arr.Add(i);
			}
		}
	
		private static bool ValidateString( string str )
		{
			foreach(char ch in str )
			{
				if(ValidateChar(ch) == false)
					return false;
			}
			return true;
		}
		private static bool ValidateChar(char ch)
		{
			char [] arr = new char[12]{'1','2','3','4','5','6','7','8','9','0' , '-', ','} ;
			for(int g =0 ; g<arr.Length ; g++)
			{
				if(ch == arr[g] )
					return true ;
			}
			return false;
		}
	}
}

/*
 * Provides the MD5 helper that HighscoreBehaviour.AddScore uses to sign uploads, plus a client
 * that builds score URLs and parses the reply text held in _siteContent. GetScores splits that
 * text into the same seven HighscoreType lists as the behaviour's coroutine, but it separates
 * sections by blank lines instead of a marker and reads no device field.
 */
using System;
using System.Collections;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using System.Collections.Generic;

namespace Irrelevant
{
    public class Highscore 
	{
		private string secretKey = "YOUR_SECRET_KEY"; // Edit this value and make sure it's the same as the one stored on the server
		private string addScoreUrl = "http://highscores.example/scores/addscore.php?"; //be sure to add a ? to your url
		private string getScoreUrl = "http://highscores.example/scores/display.php";
		/// <summary>
		/// Last reply text; GetWebsite sets it only on success, so an error keeps the previous
		/// content, and while it is empty GetScores returns null.
		/// </summary>
		private string _siteContent = string.Empty;
		
		public Highscore()
		{
			
		}
		
		/// <summary>
		/// Polls the request every 0.2 s and stores its text on success.
		/// </summary>
		IEnumerator GetWebsite(string highscoreURL) 
		{
			WWW hs_get = new WWW( highscoreURL );
			while (!hs_get.isDone) 
				yield return new WaitForSeconds(0.2f);
			
			if (hs_get.error != null) 
			{
				Debug.Log("There was an error getting the high score: " + hs_get.error);
			}
			else 
			{
				_siteContent = hs_get.text;
			}
			CallMeWhenFinished();
		}
		
		void CallMeWhenFinished() 
		{
			Debug.Log ("Data loading finished");
		}
		
		/// <summary>
		/// Builds the signed add-score URL with the same scheme as HighscoreBehaviour.AddScore:
		/// name, score and key hashed together and lower-cased.
		/// </summary>
		public void PostScore(string name, int score)
		{
			// Supply it with a string representing the players name and the players score.
			string hash = CalculateMD5(name + score + secretKey);
			hash = hash.ToLower();
			
			Debug.Log ("hash: " + hash);
			
			string highscoreUrl = addScoreUrl + "name=" + WWW.EscapeURL(name)+"&score="+score+"&hash="+hash;
			
			string post = _siteContent;
			Debug.Log("posted highscore: " + post);
		}
 
		/// <summary>
		/// Returns null when _siteContent is empty; otherwise it returns seven lists keyed by
		/// HighscoreType, with LOCAL left empty.
		/// </summary>
		public Dictionary<HighscoreType, List<HighscoreSetting>> GetScores(string name, int score) 
		{
			Dictionary<HighscoreType, List<HighscoreSetting>> settings = new Dictionary<HighscoreType, List<HighscoreSetting>>();
			settings[HighscoreType.LOCAL] = new List<HighscoreSetting>();
			settings[HighscoreType.TODAY] = new List<HighscoreSetting>();
			settings[HighscoreType.WEEKLY] = new List<HighscoreSetting>();
			settings[HighscoreType.EVER] = new List<HighscoreSetting>();
			settings[HighscoreType.TODAY_MIDDLE] = new List<HighscoreSetting>();
			settings[HighscoreType.WEEKLY_MIDDLE] = new List<HighscoreSetting>();
			settings[HighscoreType.EVER_MIDDLE] = new List<HighscoreSetting>();
			
			Debug.Log("GetScores");
			string highscoreURL = getScoreUrl + "name=" + WWW.EscapeURL(name)+"&score="+score;
			
			GetWebsite(getScoreUrl);
			
			string output = _siteContent;
			
			if (output.Equals (string.Empty))
			{
				return null;
			}
			else
			{
				// Sections are split on two Environment.NewLine values and lines on one. Fewer
				// than six sections throws IndexOutOfRangeException to the caller, since nothing
				// here catches it.
				string[] categories = output.Split(new string[] {Environment.NewLine + Environment.NewLine}, StringSplitOptions.RemoveEmptyEntries);
				
				for (int i = 0; i < 6; i++)
				{
						//get score entries
					string category = categories[i];
					string[] lines = category.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
						
					for (int j = 0; j < lines.Length; j++)
					{
							// format should be " name         ;score: 99 "
						HighscoreSetting setting = new HighscoreSetting();
						// Only name and score are read; for example, "Bob;score:120" gives "Bob"
						// and "120", and a line without ";score:" throws.
						string[] split = lines[j].Split(new string[] {";score:"}, StringSplitOptions.None);
						setting._name = split[0];
						setting._score = split[1];
							
						if (i == 0)
							settings[HighscoreType.TODAY].Add(setting);
						else if (i == 1)
							settings[HighscoreType.WEEKLY].Add(setting);
						else if (i == 2)
							settings[HighscoreType.EVER].Add(setting);
						else if (i == 3)
							settings[HighscoreType.TODAY_MIDDLE].Add(setting);
						else if (i == 4)
							settings[HighscoreType.WEEKLY_MIDDLE].Add(setting);
						else if (i == 5)
							settings[HighscoreType.EVER_MIDDLE].Add(setting);
					}
				}
			}
			
			return settings;
		}
		
		/// <summary>
		/// Hashes the input bytes in the given encoding and returns the 16-byte digest as 32
		/// upper-case hex characters, with the dashes BitConverter puts between bytes removed.
		/// </summary>
		public static string CalculateMD5(string Input, Encoding UseEncoding)
		{
			MD5CryptoServiceProvider MD5Hasher = new MD5CryptoServiceProvider();
			//encoding of input
			Byte[] data = UseEncoding.GetBytes(Input);
			data = MD5Hasher.ComputeHash(data);
			return BitConverter.ToString (data).Replace("-", string.Empty);
		}
		
		public static string CalculateMD5(string Input)
		{
			// Encoding.Default is platform-dependent for non-ASCII characters, so the server must
			// hash the same bytes for a name to verify.
			return CalculateMD5(Input, Encoding.Default);
		}
	}
}

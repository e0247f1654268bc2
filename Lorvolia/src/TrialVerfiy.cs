/*
 * Runs a time-limited trial by storing an encrypted start timestamp under the current user's
 * Software registry key, then counting the days left from it. Setup writes a key for the current
 * time only when no key exists yet, Extend overwrites it with a key supplied by the caller, and
 * Verify decrypts the stored key back into DateTime ticks and subtracts the elapsed whole days
 * from the allowed count. Keys pass through Encrypt and Decrypt, which use Rijndael in CBC mode
 * with a key derived from the class's two message strings. A string produced by GenerateKey is
 * therefore the form Extend expects.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;

namespace Lorvolia
{
	class TrialVerfiy
	{
		private readonly string _error = "The license for this software is not valid";
		private readonly string _description = "Lorvolia Trial";
		private readonly string _app;
		private readonly int _nDays;
		private readonly string _ver;

        public TrialVerfiy(int nDays, string app, string ver)
		{
			_nDays = nDays;
            _app = app;
            _ver = ver;
        }

		public bool Setup() => this.WriteDateKey(_app, _ver, GenerateKey(0), false);

        public bool Extend(string key) => this.WriteDateKey(_app, _ver, key, true);

        /// <summary>
        /// Returns the days left. For example, with 30 days allowed and a start 10 days 3 hours
        /// ago, span.Days is 10 and the result is 20; once past the limit the result goes negative.
        /// It is -1 when no key is stored or the stored text fails to decrypt or parse.
        /// </summary>
        public int Verify()
		{
			int nDays = -1;

			try
			{
					
				string key = ReadDateKey(_app, _ver);
				if(key == null)
					return -1;
				DateTime reg = new DateTime(Convert.ToInt64(key));
                TimeSpan span = DateTime.Now - reg;
                nDays = span.Days;
				nDays = _nDays - nDays;

			}
			catch(Exception)
			{
			}

			return nDays;
		}

        private bool WriteDateKey(string app, string version, string key, bool overRide)
        {
            // The non-short-circuit | still calls ReadDateKey when overRide is true. The write
            // happens when no key exists yet or when overriding.
            if((this.ReadDateKey(app,version) == null) | overRide)
            {
                try
                {

                    // If the Software key is missing, k is null, and the exception that follows
                    // makes the method return false.
                    RegistryKey k = Registry.CurrentUser.OpenSubKey("Software",true);

                    k.CreateSubKey(app).CreateSubKey(version).SetValue("screensize", key);


                }
                catch (Exception)
                {
                    return false;
                }
            }
            return true;
        }

		/// <summary>
		/// The offset backdates the start time: GenerateKey(5) stores a moment five days ago, so
		/// Verify immediately reports five fewer days.
		/// </summary>
		public string GenerateKey(int offset)
		{
			DateTime current = DateTime.Now;
			current = current.AddDays(0-offset);
			return Encrypt(current.Ticks.ToString());
		}

		private string ReadDateKey(string app, string version)
		{

			RegistryKey k = Registry.CurrentUser.OpenSubKey("Software",true);
			if(k== null)
				return null;

			k = k.OpenSubKey(app ,true);
			if(k== null)
				return null;

			k = k.OpenSubKey(version,true);
			if(k==null)
				return null;

			return Decrypt(k.GetValue("screensize").ToString());
		}

		public string Encrypt(string input)
		{
			byte[] inputBytes = Encoding.UTF8.GetBytes(input);
			Rfc2898DeriveBytes pdb = new Rfc2898DeriveBytes(_error,Encoding.ASCII.GetBytes(_description)); 
			byte[] output  = pdb.GetBytes(32);
			RijndaelManaged Rijn = new RijndaelManaged();
			Rijn.Mode = CipherMode.CBC;
			// Zero padding here pairs with PaddingMode.None in Decrypt. An 18-digit tick string is
			// padded with zero bytes to 32 bytes, which gives 44 Base64 characters, and Decrypt
			// then trims those trailing zeros.
			Rijn.Padding = PaddingMode.Zeros;
			ICryptoTransform Encryptor = Rijn.CreateEncryptor(output, Encoding.ASCII.GetBytes("@1B2c3D4e5F6g7H8")); 
			using(MemoryStream msEncrypt = new MemoryStream()) 
			{ 
				using(CryptoStream csEncrypt = new CryptoStream(msEncrypt, Encryptor, CryptoStreamMode.Write)) 
				{ 
                    csEncrypt.Write(inputBytes, 0, inputBytes.Length); 
                    csEncrypt.FlushFinalBlock();
					byte[] Encrypted= msEncrypt.ToArray(); 
					csEncrypt.Close();
					msEncrypt.Close();
					return Convert.ToBase64String(Encrypted); 
				} 
			}
		}

		public string Decrypt(string input)
		{
			try
			{
				byte[] ndata =  Convert.FromBase64String(input);
				Rfc2898DeriveBytes pdb = new Rfc2898DeriveBytes(_error,Encoding.ASCII.GetBytes(_description)); 
				byte[] output  = pdb.GetBytes(32);  
				RijndaelManaged Rijn = new RijndaelManaged();
                    
				Rijn.Mode = CipherMode.CBC;
				Rijn.Padding = PaddingMode.None;
				ICryptoTransform Decryptor = Rijn.CreateDecryptor(output, Encoding.ASCII.GetBytes("@1B2c3D4e5F6g7H8")); 
				
				MemoryStream msDecrypt = new MemoryStream(ndata); 
				CryptoStream csDecrypt = new CryptoStream(msDecrypt, Decryptor, CryptoStreamMode.Read); 
				byte[] fromEncrypt = new byte[ndata.Length]; 
	
				//Read the data out of the crypto stream. 
				int k = csDecrypt.Read(fromEncrypt,0, fromEncrypt.Length); 
				
				msDecrypt.Close();
				csDecrypt.Close(); 
				//We need to trim the trailing nulls! UTF8Encoding doesn't have endIndex. 
				return Encoding.UTF8.GetString(fromEncrypt,0,k).TrimEnd("\0".ToCharArray());
			} 
			catch (Exception)
			{
				// Returning non-numeric text on failure makes Convert.ToInt64 in Verify throw, and
				// Verify turns that into -1.
				return ("moopy");
			} 
		}
    }
}

/*
 * Builds the fixed-width IRS request strings for one tax module: CreateDMSDL yields a
 * 240-character IDRS record and CreateSCAPD an 84-character CFOL record, each as a plain and an
 * entity variant. The entity variant is rewritten from the bare record at fixed offsets, and only
 * then do both variants get the "MFUIRN A " prefix, so those offsets count from the start of the
 * bare record. These lengths hold for the dashed tax ID shapes that ProcessIRSRequestMapper
 * accepts and for two-digit tax type codes.
 */
namespace PICalcService.Application.Helpers
{
	using System;
	using System.Text;
	using PICalcService.Core.Enums;
	using PICalcService.Core.Requests;
	
	public class GenerateIRSStringHelper
	{
		#region [ Constants ]

		private const string MFUIRN_WRAPPER = "MFUIRN A {0}";

		#endregion [ Constants ]
		#region [ Public Methods ]

		public static (string requestIDRS, string requestIDRSentity) CreateDMSDL(ProcessIRSRequest request, DateTime date)
		{
			#region[ Declarations ]
			
			StringBuilder sb;

			#endregion[ Declarations ]

			#region[ Process ]

			sb = new StringBuilder();

			CreateHeader(sb, request);

			sb.Append("TIF  ");
			// Codes under 10 gain a leading zero, so 7 becomes "07". PadLeft never truncates, so a
			// code of 100 or more would widen the record by one character and shift every later
			// offset, including the entity rewrite at 160.
			sb.Append(request.TaxType.Code.ToString().PadLeft(2, '0'));
			sb.Append("000");

			if (date.Year > 0)
			{
				// Year and month form yyyyMM, e.g. March 2021 gives "202103".
				sb.Append(date.Year.ToString().PadLeft(4, '0'));
				sb.Append(date.Month.ToString().PadLeft(2, '0'));
			}
			else
			{
				sb.Append("000000");
			}			
			// This closes the second 80-character block: 5 + 2 + 3 + 6 + 64.
			sb.Append(new String(' ', 64));

			CreateData(sb);

			#endregion[ Process ]

			#region[ Return ]

			// The entity variant is derived from the unwrapped text, so its offset 160 lands on
			// the first character that CreateData wrote.
			return (AddMFUIRNWrapper(sb.ToString()), 
				AddMFUIRNWrapper(ChangeRequestStringForEntityData(sb.ToString())));
				
			#endregion[ Return ]
		}
		
		public static (string CFOLString, string CFOLEntityString) CreateSCAPD(ProcessIRSRequest request, DateTime date)
		{
			#region[ Declarations ]
			
			StringBuilder sb;

			#endregion[ Declarations ]

			#region[ Process ]

			sb = new StringBuilder();
			sb.Append("SCAPD");

			if (request.ImfBmf == ImfBmfType.BMF)
			{
				sb.Append("B");
			}
			else
			{
				sb.Append("I");
			}
			
			sb.Append("10071115");

			// A W suffix wins even for IMF, so "123-45-6789W" gives 1. IMF without W and BMF with
			// V give 0, and only BMF without a suffix gives 2.
			if (IsSSNWithW(request))
			{
				sb.Append("1");
			}
			else if (request.ImfBmf == ImfBmfType.IMF || (request.ImfBmf == ImfBmfType.BMF && IsSSNWithV(request)))
			{
				sb.Append("0");
			}
			else
			{
				sb.Append("2");
			}

			// Dashes and a V or W suffix are removed (the flag above carries the suffix), so the
			// field is always 9 characters.
			sb.Append(request.TaxId.Replace("-","").TrimEnd('V', 'W').PadLeft(9, '0'));
			sb.Append("15");
			// Offset 26 of the bare record starts here (5 + 1 + 8 + 1 + 9 + 2), which is where
			// ChangeRequestStringCFOLForEntityData begins overwriting.
			sb.Append(request.TaxType.Code.ToString().PadLeft(2, '0'));

			if (date.Year > 0)
			{
				sb.Append(date.Year.ToString().PadLeft(4, '0'));
				sb.Append(date.Month.ToString().PadLeft(2, '0'));
			}
			else
			{
				sb.Append("000000");
			}

			// The 34 characters so far plus the 50 added here make the bare record 84 characters.
			CreateBMFRequest(sb, request);

			#endregion[ Process ]

			#region[ Return ]
			
			return (AddMFUIRNWrapper(sb.ToString()), 
				AddMFUIRNWrapper(ChangeRequestStringCFOLForEntityData(sb.ToString(), request.ImfBmf)));
				
			#endregion[ Return ]
		}

		#endregion [ Public Methods ]

		#region [ Private Methods ]

		/// <summary>
		/// This builds the first 80 characters (5 + 1 + 12 + 1 + 2 + 4 + 8 + 47). The tax ID plus
		/// its pad is always 12 wide: "12-3456789" gets two spaces, an 11-character SSN shape gets
		/// one, and a 12-character ID ending in V or W gets none.
		/// </summary>
		private static void CreateHeader(StringBuilder sb, ProcessIRSRequest request)
		{
			#region[ Process ]

			sb.Append("DMSDL");
			sb.Append(" ");
			sb.Append(request.TaxId);

			if (IsRegularBMF(request)) 
			{
				sb.Append("  ");
			}
			else if (IsIrregularBMFWithoutVW(request))
			{
				sb.Append(" ");
			}
			else if (!IsIrregularBMFWithVW(request) && !IsSSNWithW(request) && !IsSSNWithV(request))
			{
				sb.Append(" ");
			}

			sb.Append(" ");
			sb.Append("  ");
			sb.Append("ACT ");
			sb.Append("        ");
			sb.Append(new String(' ', 47));

			#endregion[ Process ]
		}

		#region ADD MFUIRN Wrapper

		/// <summary>
		/// Add MFUIRN wrapper in front of passed string.
		/// </summary>
		/// <param name="requestString">IDRS or CFOL request string</param>
		/// <returns>String with MFUIRN wrapper.</returns>
		private static string AddMFUIRNWrapper(string requestString)
		{
			StringBuilder sb = new StringBuilder();
			// Only the wrapper text before its placeholder, "MFUIRN A ", is kept and prefixed.
			// GetDataFromPlapHelper removes this same prefix to recover a file name.
			sb.Append($"{MFUIRN_WRAPPER.Substring(0, MFUIRN_WRAPPER.IndexOf("{0}"))}{requestString}");

			return sb.ToString();
		}

		#endregion ADD MFUIRN Wrapper

		private static bool IsRegularBMF(ProcessIRSRequest request)
		{
			// Indexing assumes at least three characters, which the mapper's format check
			// guarantees.
			return request.ImfBmf == ImfBmfType.BMF && request.TaxId[2] == '-';
		}

		private static bool IsIrregularBMFWithoutVW(ProcessIRSRequest request)
		{
			// This matches a BMF request carrying an SSN-shaped ID, which ProcessIRSRequestMapper
			// produces when the tax type code forces BMF.
			return request.ImfBmf == ImfBmfType.BMF && request.TaxId[3] == '-' && request.TaxId[6] == '-' && request.TaxId.Length == 11;
		}

		private static bool IsIrregularBMFWithVW(ProcessIRSRequest request)
		{
			return request.ImfBmf == ImfBmfType.BMF && request.TaxId[3] == '-' && request.TaxId[6] == '-' && request.TaxId.Length == 12 && (request.TaxId[11] == 'V' || request.TaxId[11] == 'W');
		}

		private static void CreateData(StringBuilder sb)
		{
			#region[ Process ]

			// This third 80-character block holds 14 fixed characters followed by 66 spaces.
			sb.Append("50525354596062");
			sb.Append(new String(' ', 66));

			#endregion[ Process ]
		}

		/// <summary>
		/// The 240-character record is padded to 243 with spaces. Positions 160–163, the first four
		/// characters from CreateData, become "0204", and everything after 163 is blanked, so the
		/// result is the first 160 characters, then "0204", then 79 spaces.
		/// </summary>
		private static string ChangeRequestStringForEntityData(string idrsString)
		{
			#region[ Declarations ]
			StringBuilder idrsEntity;
			int length = 0;
			#endregion[ Declarations ]

			#region[ Process ]
			length = idrsString.Length + 3; 
			idrsEntity = new StringBuilder(length);
			idrsEntity.Append(' ', length);
			idrsEntity.Remove(0, idrsString.Length);
			idrsEntity.Insert(0, idrsString);
			idrsEntity.Remove(160, 4);
			idrsEntity.Insert(160, "0204");
			idrsEntity.Remove(164, (length - 164));
			idrsEntity.Append(' ', (length - 164));

			#endregion[ Process ]

			#region[ Return ]
			return idrsEntity.ToString();
			#endregion[ Return ]
		}

		private static bool IsSSNWithW(ProcessIRSRequest request)
		{
			// Index 11 follows the "123-45-6789" shape, so only a 12-character ID ending in an
			// uppercase W matches.
			return request.TaxId.Length > 11 && request.TaxId[11] == 'W';
		}

		private static bool IsSSNWithV(ProcessIRSRequest request)
		{
			return request.TaxId.Length > 11 && request.TaxId[11] == 'V';
		}

		private static void CreateBMFRequest(StringBuilder sb, ProcessIRSRequest request)
		{
			#region[ Process ]
			// Both branches append 50 characters: 14 + 4 + 3 + 29 for BMF and 8 + 4 + 38 for IMF.
			if (request.ImfBmf == ImfBmfType.BMF)
			{
				sb.Append(new String('N', 14) + new String('Y', 4) + "000" + new String(' ', 29));
			}
			else
			{
				sb.Append(new String('N', 8) + new String('Y', 4) + new String(' ', 38));
			}
			#endregion[ Process ]
		}

		/// <summary>
		/// For IMF the 20 replaced characters are exactly the tax type code, the date and the 12
		/// Y/N flags. For BMF the 30 characters cover the same fields plus the three zeros and one
		/// following space.
		/// </summary>
		private static string ChangeRequestStringCFOLForEntityData(string cfolString , ImfBmfType imfBmf)
		{
			#region[ Declarations ]
			StringBuilder cfolStringForEntity;
			string bmfFlags = "00000000NYNNNNNNNNNNNNNNN000  ";
			string imfFlags = "00000000NYNNNNNNNNNN";
			#endregion[ Declarations ]

			#region[ Process ]
			cfolStringForEntity = new StringBuilder(cfolString.Length);
			cfolStringForEntity.Append(cfolString);
			if (imfBmf == ImfBmfType.BMF)
			{
				// BMF takes the 30-character text and IMF the 20-character one; they overwrite the
				// flag area starting at offset 26.
				cfolStringForEntity.Remove(26, bmfFlags.Length);
				cfolStringForEntity.Insert(26, bmfFlags);
			}
			else 
			{
				cfolStringForEntity.Remove(26, imfFlags.Length);
				cfolStringForEntity.Insert(26, imfFlags);
			}
			#endregion[ Process ]

			#region[ Return ]
			return cfolStringForEntity.ToString();
			#endregion[ Return ]
		}
		
		#endregion [ Private Methods ]
	}
}

/*
 * Defines the JSON shapes that Newtonsoft.Json maps server replies onto and can build a JSON
 * object from string pairs. Each reply type pairs one data object with a shared ErrorInfo, and the
 * property names are the JSON member names. Every Deserialize method converts the whole reply in
 * one call. On a parse exception it shows a modal error box and returns null, so callers must
 * check for null before reading either part.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace TelroLix
{
	public class Json
	{
		/// <summary>
		/// Error part shared by every reply type. It sits next to the data object, so a reply can
		/// carry data, an error, or both.
		/// </summary>
		public class ErrorInfo
		{
			public PortalLM.ErrorCode errorCode { get; set; }
			public string errorMessage { get; set; }

			public ErrorInfo() { }
		}

		public class ErrorInfoReturn
		{
			public ErrorInfo errorInfo;
			
			/// <summary>
			/// Returns null after showing the error dialog if the text is not valid JSON or a value
			/// cannot be converted to its field type.
			/// </summary>
			public static ErrorInfoReturn Deserialize(string jsonData)
			{
				try
				{
					return JsonConvert.DeserializeObject<ErrorInfoReturn>(jsonData);
				}
				catch( Exception e)
				{
					ErrorMessage( "Deserialize Exception:\n" + e.Message);
				}

				return null;
			}
		};
	
		public class RegistrationData
		{
			public string endDate { get; set; }
			public string key { get; set; }
			/// <summary>
			/// The count is carried as text, so numeric checks are up to the caller.
			/// </summary>
			public string count { get; set; }
			
			public RegistrationData() { }
		}
		public class GetApplicKeyReturn
		{
			public RegistrationData registrationData;
			public ErrorInfo errorInfo;

			public static GetApplicKeyReturn Deserialize(string jsonData)
			{
				try
				{
					return JsonConvert.DeserializeObject<GetApplicKeyReturn>(jsonData);
				}
				catch( Exception e)
				{
					ErrorMessage( "Deserialize Exception:\n" + e.Message);
				}

				return null;
			}
		}
		
		public class ModuleInfoData
		{
			public string moduleShortCut { get; set; }
			/// <summary>
			/// Typed as int, so a non-integer value in the reply makes the containing Deserialize
			/// fail and return null.
			/// </summary>
			public int maxLicences { get; set; }

			public ModuleInfoData() { }
		}
		
		public class GetModuleInfoReturn
		{
			public ModuleInfoData moduleInfoData;
			public ErrorInfo errorInfo;

			public static GetModuleInfoReturn Deserialize(string jsonData)
			{
				try
				{
					return JsonConvert.DeserializeObject<GetModuleInfoReturn>(jsonData);
				}
				catch( Exception e)
				{
					ErrorMessage( "Deserialize Exception:\n" + e.Message);
				}

				return null;
			}
		}
		
		public class FloatingInfoData
		{
			public string endDate { get; set; }
			public string key { get; set; }
			public int freeLicences { get; set; }
			public int maxLicences { get; set; }
			public string maxVersion { get; set; }
			/// <summary>
			/// The module list arrives as one string and is not split here.
			/// </summary>
			public string moduleList { get; set; }
			public string accessToken { get; set; }
			
			public FloatingInfoData() { }
		}
		
		public class GetFloatingInfoReturn
		{
			public FloatingInfoData floatingInfoData;
			public ErrorInfo errorInfo;
			
			public static GetFloatingInfoReturn Deserialize(string jsonData)
			{
				try
				{
					return JsonConvert.DeserializeObject<GetFloatingInfoReturn>(jsonData);
				}
				catch( Exception e)
				{
					ErrorMessage( "Deserialize Exception:\n" + e.Message);
				}

				return null;
			}
		}

		public class InfoData
		{
			public string ipClient { get; set; }
			public string ipServer { get; set; }
			public string hostname { get; set; }
			public string apiName { get; set; }
			public string apiVersion { get; set; }

			public InfoData() { }
		}

		public class InfoReturn
		{
			public InfoData infoData;
			public ErrorInfo errorInfo;
			
			public static InfoReturn Deserialize( string jsonData)
			{
				try
				{
					return JsonConvert.DeserializeObject<InfoReturn>(jsonData);
				}
				catch( Exception e)
				{
					ErrorMessage( "Deserialize Exception:\n" + e.Message);
				}

				return null;
			}
		}
		
		public class CreatePortalSession
		{
			public string sessionKey { get; set; }
			
			public CreatePortalSession() { }
		}
		
		public class CreatePortalSessionReturn
		{
			public CreatePortalSession portalSession;
			public ErrorInfo errorInfo;
			
			public static CreatePortalSessionReturn Deserialize(string jsonData)
			{
				try
				{
					return JsonConvert.DeserializeObject<CreatePortalSessionReturn>(jsonData);
				}
				catch( Exception e)
				{
					ErrorMessage( "Deserialize Exception:\n" + e.Message);
				}

				return null;
			}
		}
		
		/// <summary>
		/// Modal: the calling thread waits until the user closes the box.
		/// </summary>
		public static void ErrorMessage(string message)
		{
			MessageBox.Show( message, "Internal Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
		}

		/// <summary>
		/// Example: {"a":"1","b":"2"} results from a dictionary holding a→1 and b→2.
		/// </summary>
		public static string Serialize( Dictionary<string, string> dict)
		{
			return JsonConvert.SerializeObject( dict);
		}
	}
}

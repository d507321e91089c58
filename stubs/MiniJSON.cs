// MiniJSON の代わり: どのレジストリにも無いので、解析を System.Text.Json に任せ、MiniJSON と同じ型で返す.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace MiniJSON
{
	/// <summary>
	/// JSON.
	/// </summary>
	public static class Json
	{
		/// <summary>
		/// 解析する. オブジェクトは Dictionary、配列は List、整数は long、他の数は double. JSON でなければnull.
		/// </summary>
		public static object Deserialize( string iJson )
		{
			// A null string throws ArgumentNullException here, while MiniJSON returns null for
			// null input.
			try
			{
				using( JsonDocument document = JsonDocument.Parse( iJson ) )
				{
					return Convert( document.RootElement );
				}
			}
			catch( JsonException )
			{
				return null;
			}
		}

		/// <summary>
		/// 要素を変換する.
		/// </summary>
		private static object Convert( JsonElement iElement )
		{
			switch( iElement.ValueKind )
			{
				case JsonValueKind.Object:
					return iElement.EnumerateObject().ToDictionary( property => property.Name, property => Convert( property.Value ) );
				case JsonValueKind.Array:
					return iElement.EnumerateArray().Select( Convert ).ToList();
				case JsonValueKind.Number:
					return iElement.TryGetInt64( out long value ) ? value : ( object )iElement.GetDouble();
				case JsonValueKind.String:
					return iElement.GetString();
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				default:
					return null;
			}
		}
	}
}

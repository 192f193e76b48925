/*
 * Declares the SDK's result codes, login channels and channel-option choices. The global aliases
 * make each SolriTro name refer to the same enum in every file of the project.
 */
global using SolriTroResult = NFreeResult; // the SDK's newer names for these enums
global using SolriTroChannel = NFreeChannel;
global using SolriTroChannelOptionType = NFreeChannelOptionType;
public enum NFreeResult
{
	SUCCESS = 0,
	/// <summary>
	/// OK has the same value 0 as SUCCESS, so the two compare equal and a switch cannot use both as
	/// case labels. ToString on 0 may print either name.
	/// </summary>
	OK = SUCCESS, // the name the store calls use for success

	/// <summary>
	/// No member has the value 1, so a raw 1 cast to NFreeResult matches no named code.
	/// </summary>
	NOT_INITIALIZED 	= 2,
	NOT_REGISTERED 		= 3,
	SERVER_ERROR 		= 4,
	NETWORK_UNAVAILABLE = 5,
	JSON_PARSING_FAIL	= 6,
	TIMEOUT				= 7,
	HTTP_ERROR			= 8,
	PARAMETER_ERROR 	= 9,
	PERMISSION 			= 10,
	CONNECT_CHANNEL_INFORMATION_MODIFIED	= 11,
	CONNECT_CHANNEL_USED_CHANNELID			= 12,
	CONNECT_CHANNEL_NEW_CHANNELID			= 13,
	USER_CANCELED					= 14, 


	/// <summary>
	/// From here on the codes are grouped by provider in blocks of a thousand: 1000 to 1007 for
	/// Facebook, 7000 to 7007 for in-app purchase, and 10000 upward for the API.
	/// </summary>
	FACEBOOK_SERVICE_ERROR 		= 1000,
	FACEBOOK_NETWORK_ERROR 		= 1001,
	FACEBOOK_NOT_INITIALIZED	= 1002,
	FACEBOOK_RESPONSE_ERROR		= 1003,
	FACEBOOK_BUSINESS_API_ERROR = 1004,
	FACEBOOK_JSON_ERROR			= 1005,
	FACEBOOK_NOT_CONNECTED		= 1006,
	FACEBOOK_NOT_EXIST_FILE		= 1007,
	
	GOOGLEPLUS_ERROR 			= 2000,
	GOOGLEPLUS_ACCESSTOKEN 		= 2001,
	GOOGLEPLUS_CONNECTION 		= 2002,
	GOOGLEPLUS_DOMAIN 			= 2003,
	GOOGLEPLUS_DISCONNECTED		= 2004, 
	
	GAMECENTER_ERROR 			= 3000,
	
	APNS_REGISTER_FAIL 			= 6000, 
	
	IAP_ERROR_UNKNOWN 			= 7000,
	IAP_ERROR_CONSUME 			= 7001,
	IAP_NOT_INITIALIZED			= 7002,
	IAP_FAILED_VERIFY			= 7003,
	IAP_NOT_EXIST_ITEM			= 7004,
	IAP_BAD_RESPONSE			= 7005, 
	IAP_NOT_EXIST_PURCHASE		= 7006, 
	IAP_NEED_TO_CONSUME			= 7007, 
	
	API_SERVICE_ERROR					= 10000,
	API_PARSING_FAIL					= 10001,
	API_NOT_REGISTERED					= 10002,
	API_INVALID_TOKEN					= 10003,
	API_FAILED_INQUIRY_CHANNEL			= 10004,
	API_OVERLAPPED_CONNECT_CHANNEL		= 10005,
	API_NOT_CONNECTED_CHANNEL			= 10006,
	API_FAILED_INQUIRY_PLAYER_ID		= 10007,
	API_IAP_FAILED_VERIFY_RECEIPT		= 10008,
	API_IAP_ALREADY_CONSUME				= 10009,
	API_COUPON_INVALID_CODE				= 10010,
    API_COUPON_ALREADY_USED				= 10011,
    API_COUPON_INVALID_PLAYERID			= 10012,
	API_IAP_SHOP_MAINTENANCE			= 10013,
	API_LOG_DB_ERROR					= 10014,

	UNKNOWN 					= 99999999,
};

public enum NFreeChannel
{
	Quavovo 			= 0, 
	Facebook 			= 1,
	Kakao				= 2,
    GooglePlus      	= 3,
	AppleGameCenter 	= 4,
    Naver               = 5,
};

public enum NFreeChannelOptionType
{
	Cancel						 = 0,
	UpdateChannelConnection 	 = 1,
	LoadChannelConnection 		 = 2,
	NewChannelConnection 		 = 3,
};

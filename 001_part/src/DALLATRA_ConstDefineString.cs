/*
 * Enums for OS, platform, linkage, linkage base, currency and purchase type. Each starts with
 * NOTHING at 0 and ends with END, so real members lie strictly between them. END equals the count
 * of real members plus one; for example, END is 4 in DALLATRA_OS.
 */
using UnityEngine;

public enum DALLATRA_OS {
	NOTHING,
	ANDROID,
	IOS,
	WIN8,
	END
}

public enum DALLATRA_PLATFORM {
	NOTHING,
	APPLE,  
	ANDROID,
	KINDLE_FIRE,
	DAUM_TV,
	END
}

public enum DALLATRA_LINKAGE {
	NOTHING,
	SEMSLIVE,
	FACEBOOK,
	KAKAO,
	GOOGLEPLAY,
	APPLE_STORE,
	AMAZON_STORE,
	TWITER,
	NAVER_LINE,
	END
}

public enum DALLATRA_LINKAGE_BASE {
	NOTHING,
	LOCALLICENSE,
	SOCIALNETWORK,
	MARKETPLACE,
	END
}

public enum DALLATRA_CURRENCY {
	NOTHING,
	DOLLAR,
	WON,
	YEN,
	YUAN,
	POUND,
	EURO,
	END
}

public enum DALLATRA_PURCHASE_TYPE {
	NOTHING,
	FREE,
	ENTITLED,
	SUBSCRIPTION,
	CONSUMABLE,
	END
}

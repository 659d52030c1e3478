/*
 * Title loading stages in order from NONE to FINISH, with FAILED last.
 */
using UnityEngine;

public enum TITLE_STATUS {
	NONE,
	CHECK_CLOUD_DATA,
	COPY_DATA_FROM_CLOUD_TO_SG,
	LOAD_SG_DATA,
	FINISH,
	FAILED
}

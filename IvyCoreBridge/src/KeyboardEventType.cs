namespace IvyCoreBridge
{
	public enum KeyboardEventType
	{
		SHOW,
		HIDE,

        /// <summary>
        /// SINGLELINE and NORMAL are the defaults; the other SET_ values override them.
        /// </summary>
        SET_SINGLELINE, // Default, single-line
		SET_MULTILINE,
        
        SET_NORMAL,     // Default, normal text
		SET_NUMERIC,
		SET_PASSWORD,
		
		TEXT,			// OutText
		
		INPUT_END		// End inputting
    }



}

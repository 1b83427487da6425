/*
 * Declares source device kinds with implicit values, from SOURCENAME_NONE at zero to
 * SOURCENAME_UNKNOWN at eighteen. Inserting a member renumbers every member after it.
 */
namespace ValroVo.IvyCore.Helpers
{
    public enum SourceNameType
    {	
	SOURCENAME_NONE,      
	SOURCENAME_VCR,     
	SOURCENAME_DVD,        
	SOURCENAME_CABLE_STB,  
	SOURCENAME_SATI_STB,   
	SOURCENAME_PVR_STB,   
	SOURCENAME_AV_RCV,     
	SOURCENAME_GAME,       
	SOURCENAME_CAM,        
	SOURCENAME_PC,        
	SOURCENAME_DVI,        
	SOURCENAME_DVI_PC,     
	SOURCENAME_DVI_DEVICES,
	SOURCENAME_TV,        
	SOURCENAME_IPTV,       
	SOURCENAME_BLUE_RAY,  
	SOURCENAME_HD_DVD,     
	SOURCENAME_DMA,        
	SOURCENAME_UNKNOWN    
    }
}

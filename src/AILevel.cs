using UnityEngine;

/// <summary>
/// Parameters that estimate behavior of virtual CPU player
/// </summary>
public class AILevel {
	
	/// <summary>
	/// Value of AIShot that is sufficient for CPU player to aim
	/// </summary>
	private float threshold;
	
	/// <summary>
	/// Aiming error jump
	/// </summary>
	private float jump;
	
	/// <summary>
	/// Aiming error constant
	/// </summary>
	private float constant;
	
	/// <summary>
	/// Aiming error PowerS
	/// </summary>
	private float powerS;
	
	/// <summary>
	/// Low power factor
	/// </summary>
	private float lowPowerFactor;
	
	/// <summary>
	/// CPU player adjusts aiming factors by its lead
	/// </summary>
	private bool considerResult;
	
	/// <summary>
	/// Initializes a new instance of the AILevel class.
	/// </summary>
	/// <param name='difficulty'>Selected CPU player difficulty</param>
	/// <param name='considerResult_'>CPU player adjusts aiming factors by its lead</param>
	public AILevel(Enums.Difficulty difficulty, bool considerResult_){
		// considerResult is applied in AIController.setDirectionAfterSet, where it scales
		// threshold, powerS and jump by the lead.
		considerResult = considerResult_;
		
		// A higher difficulty raises threshold and powerS and lowers jump and lowPowerFactor,
		// which is the chance of a deliberately weak shot. Hard and insane differ only in jump. A
		// difficulty not listed leaves every factor at 0.
		switch(difficulty){
			case Enums.Difficulty.rookie:
				threshold = 40.0f;
				jump = 0.135f;
				constant = 0.05f;
				powerS = 5.0f;
				lowPowerFactor = 0.1f;
				break;
			case Enums.Difficulty.easy:
				threshold = 55.0f;
				jump = 0.106f;
				constant = 0.05f;
				powerS = 7.0f;
				lowPowerFactor = 0.1f;
				break;
			case Enums.Difficulty.normal:	
				threshold = 100.0f;
				jump = 0.09f;
				constant = 0.05f;
				powerS = 10.0f;
				lowPowerFactor = 0.05f;
				break;
			case Enums.Difficulty.hard:
				threshold = 400.0f;
				jump = 0.066f;
				constant = 0.05f;
				powerS = 25.0f;
				lowPowerFactor = 0.005f;
				break;
			case Enums.Difficulty.insane:
				threshold = 400.0f;
				jump = 0.062f;
				constant = 0.05f;
				powerS = 25.0f;
				lowPowerFactor = 0.005f;
				break;
		}
	}
	
	public bool ConsiderResult {
		get {
			return this.considerResult;
		}
		set {
			considerResult = value;
		}
	}
	
	public float Threshold {
		get {
			return this.threshold;
		}
		set {
			threshold = value;
		}
	}
	
	public float Jump {
		get {
			return this.jump;
		}
		set {
			jump = value;
		}
	}
	
	public float Constant {
		get {
			return this.constant;
		}
		set {
			constant = value;
		}
	}
	
	public float PowerS {
		get {
			return this.powerS;
		}
		set {
			powerS = value;
		}
	}
	
	public float LowPowerFactor {
		get {
			return this.lowPowerFactor;
		}
		set {
			lowPowerFactor = value;
		}
	}
}

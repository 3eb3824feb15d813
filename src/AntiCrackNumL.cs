/// <summary>
/// Guards a long with a plain field plus 32 copies, each offset by a guardian from
/// Tool.getRandomInt(100,1000) with a random sign, widened to long. Every setValue draws new
/// guardians and re-encodes the copies. On any mismatch, getValue counts how often each decoded
/// value occurs and takes the most frequent, with the earliest slot winning ties. It re-stores that
/// value and returns it.
/// </summary>
public class AntiCrackNumL{
	public const int LEVEL=32;
	private long[] guardianCode=new long[LEVEL];
	private long[] maskCode=new long[LEVEL];
	private int[] value_weight=new int[LEVEL];
	private long[] value_test=new long[LEVEL];
	public long value;
	public AntiCrackNumL():this(0){
	}
	public AntiCrackNumL(long value){
		resetGuardian();
		setValue(value);
	}
	private void resetGuardian(){
		for(int i=0;i<guardianCode.Length;i++){
			guardianCode[i]=(Tool.getRandomBool()?1:-1)*Tool.getRandomInt(100,1000);
		}
	}
	public void setValue(long value){
		this.value=value;
		resetGuardian();//应对帧数异常
		for(int i=0;i<maskCode.Length;i++){
			maskCode[i]=guardianCode[i]+value;
		}
	}
	public void addValue(long value){
		setValue(this.value+value);
	}
	public void subValue(long value){
		setValue(this.value-value);
	}
	public long getValue(){
		bool isError=false;
		for(int i=0;i<guardianCode.Length;i++){
			// The field takes no part in the vote, so altering only the field is reverted by the
			// copies.
			if(this.value!=(maskCode[i]-guardianCode[i])){
				isError=true;
				break;
			}
		}
		if(isError){
			// The int sentinel is widened to long when it fills the slots and when it is compared.
			int base_testValue=-Tool.getRandom(128);
			for(int i=0;i<value_test.Length;i++){
				value_test[i]=base_testValue;
				value_weight[i]=0;
			}
			
			
			bool isHaveIt=false;
			long tempValue=0;
			for(int i=0;i<maskCode.Length;i++){
				isHaveIt=false;
				tempValue=maskCode[i]-guardianCode[i];
				for(int k=0;k<value_test.Length;k++){
					if(tempValue==value_test[k]){
						value_weight[k]++;
						isHaveIt=true;
						break;
					}
				}
				// A value not yet tallied takes the first slot still holding the sentinel.
				if(!isHaveIt){
					for(int k=0;k<value_test.Length;k++){
						if(base_testValue==value_test[k]){
							value_test[k]=tempValue;
							value_weight[k]++;
							break;
						}
					}
				}
			}
			
			int level=0;
			for(int i=0;i<value_weight.Length-1;i++){
				if(value_weight[i+1]>value_weight[level]){
					level=i+1;
				}
			}
			long realValue=value_test[level];
			
			setValue(realValue);
			return this.value;
		}
		return this.value;
	}
	
	public string toString(){
		return ""+getValue();
	}
}

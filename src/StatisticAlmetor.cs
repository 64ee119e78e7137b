//启动
public class StatisticAlmetor
{

}

namespace DailyTasks
{
}

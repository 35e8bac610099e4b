public class Game11Step : BaseTeachingStep
{

}

/// <summary>
/// Holds only grid state, with no visuals, for simulation runs. StartMove shifts Row/Column the way
/// Particle does but with no slide, and EndMove does nothing. Reset copies every public value from
/// another particle, so a simulation can start from a snapshot of the live particles.
/// </summary>
public class SimulatedParticle : IParticle {

	public int Row { get; private set; }
	public int Column { get; private set; }
	public TileColor Color { get; private set; }
	public TileDirection Direction { get; private set; }
	public bool IsFizzled { get; private set; }
	public bool IsVisible { get; set; }
	public int Counter { get; set; }
	
	public void Fizzle() {
		IsFizzled = true;
	}
	
	public void StartMove(TileDirection direction) {
		Direction = direction;
		switch(Direction) {
		case TileDirection.Up: 			
			Row--;
			break;
		case TileDirection.Right:			
			Column++;
			break;
		case TileDirection.Down:			
			Row++;
			break;
		case TileDirection.Left:			
			Column--;
			break;
		}
	}

	public void EndMove() {
		
	}
	
	public void Teleport(int row, int column) {
		Row = row;
		Column = column;
	}
	
	public void Reset(IParticle particle) {
		Row = particle.Row;
		Column = particle.Column;
		Color = particle.Color;
		Direction = particle.Direction;
		IsFizzled = particle.IsFizzled;
		IsVisible = particle.IsVisible;
		Counter = particle.Counter;
	}
}

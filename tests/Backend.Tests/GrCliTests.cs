/*
 * Imports one GrCli customer group, changes its description and carrier with an A line and deletes
 * it with a D line.
 */
using Tabelas;
using Xunit;

namespace Backend.Tests
{
  public class GrCliTests
  {
    // A line in the layout that GrCli.IncluiDados reads.
    static string Linha(int Codigo, string Descricao, int Portador)
    {
      // A nine-digit code comes first, then the description padded to 50 and a five-digit carrier.
      // 410001 becomes "000410001" and 41 becomes "00041".
      return Codigo.ToString("D9") + Descricao.PadRight(50) + Portador.ToString("D5");
    }

    [Fact]
    public void ImportaAlteraEExclui()
    {
      GrCli Grupo = new GrCli();
      Assert.True(Grupo.IncluiDados(Teste.Linha("I", Linha(410001, "Varejo", 41)), Teste.Banco), Grupo.Erro.Count > 0 ? Grupo.Erro[0].ToString() : "");

      GrCli Lido = new GrCli { CodGrCli = 410001 };
      Assert.True(Lido.Localizar(Teste.Banco));
      Assert.Equal(("Varejo", 41), (Lido.Descricao, Lido.Portador));

      // 4102 still fits the five digits as "04102".
      Assert.True(Grupo.IncluiDados(Teste.Linha("A", Linha(410001, "Atacado", 4102)), Teste.Banco));
      Assert.True(Lido.Localizar(Teste.Banco));
      Assert.Equal(("Atacado", 4102), (Lido.Descricao, Lido.Portador));

      Assert.True(Grupo.IncluiDados(Teste.Linha("D", Linha(410001, "", 0)), Teste.Banco));
      Assert.Empty(Teste.Consulta("SELECT * FROM ldp_gr_cli WHERE CodGrCli=410001").Rows);
    }
  }
}

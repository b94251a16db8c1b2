/*
 * Checks LdVeiculo's import of a vehicle record keyed by plate through insert, update and delete.
 * After the update, Pesquisa filters by plate, profile and carrier.
 */
using System;
using Tabelas;
using Xunit;

namespace Backend.Tests
{
  public class LdVeiculoTests
  {
    // A line in the layout that LdVeiculo.IncluiDados reads: plate, profile, carrier.
    static string Linha(int CodPerfilVeiculo, int CodTransp)
    {
      // The plate takes seven characters and each code fifteen digits, so profile 61 becomes
      // thirteen zeros then 61, and the record is 37 characters.
      return "6AB1234" + CodPerfilVeiculo.ToString("D15") + CodTransp.ToString("D15");
    }

    [Fact]
    public void ImportaAlteraEExclui()
    {
      LdVeiculo Veiculo = new LdVeiculo();
      Assert.True(Veiculo.IncluiDados(Teste.Linha("I", Linha(61, 6101)), Teste.Banco), Veiculo.Erro.Count > 0 ? Veiculo.Erro[0].ToString() : "");

      LdVeiculo Lido = new LdVeiculo { Placa = "6AB1234" };
      Assert.True(Lido.Localizar(Teste.Banco));
      Assert.Equal(("6AB1234", 61, 6101), (Lido.Placa, Lido.CodPerfilVeiculo, Lido.CodTransp));

      Assert.True(Veiculo.IncluiDados(Teste.Linha("A", Linha(62, 6202)), Teste.Banco), Veiculo.Erro.Count > 0 ? Veiculo.Erro[0].ToString() : "");
      Assert.True(Lido.Localizar(Teste.Banco));
      Assert.Equal((62, 6202), (Lido.CodPerfilVeiculo, Lido.CodTransp));

      // Pesquisa is given the values written by the update, so it must find the row under them.
      Assert.Single(new LdVeiculo().Pesquisa("6AB1234", 62, 6202, Teste.Banco).Tables[0].Rows);

      Assert.True(Veiculo.IncluiDados(Teste.Linha("D", Linha(0, 0)), Teste.Banco));
      Assert.Empty(Teste.Consulta("SELECT * FROM ldp_ld_veiculo WHERE placa='6AB1234'").Rows);
    }
  }
}

/*
 * Runs LdPerfilVeiculo's import of a fixed-width record through insert, update and delete under
 * the pt-BR culture, which writes decimals with a comma. The point-written numbers must still load
 * as the intended values. Importa holds the steps. The Fact swaps the current culture around it
 * and restores it in finally, so a failing assert cannot leave pt-BR set for later tests. It ends
 * with a record too short to be read.
 */
using System;
using System.Globalization;
using Tabelas;
using Xunit;

namespace Backend.Tests
{
  public class LdPerfilVeiculoTests
  {
    // A line in the layout that LdPerfilVeiculo.IncluiDados reads: code, description, capacity, cube.
    static string Linha(string Descricao, string Capacidade, string Cubagem)
    {
      // The code is 15 digits and the description 30, and each number is zero-padded on the left
      // to 15, so "12000.5" becomes "0000000012000.5" and the record is 75 characters.
      return "000000000060001" + Descricao.PadRight(30) + Capacidade.PadLeft(15, '0') + Cubagem.PadLeft(15, '0');
    }

    [Fact]
    public void ImportaAlteraEExclui()
    {
      // Under a culture that writes decimals with a comma.
      CultureInfo Cultura = CultureInfo.CurrentCulture;
      CultureInfo.CurrentCulture = new CultureInfo("pt-BR");
      try
      {
        Importa();
      }
      finally
      {
        CultureInfo.CurrentCulture = Cultura;
      }
    }

    static void Importa()
    {
      LdPerfilVeiculo Perfil = new LdPerfilVeiculo();
      Assert.True(Perfil.IncluiDados(Teste.Linha("I", Linha("Truck", "12000.5", "45.25")), Teste.Banco), Perfil.Erro.Count > 0 ? Perfil.Erro[0].ToString() : "");

      LdPerfilVeiculo Lido = new LdPerfilVeiculo { CodPerfilVeiculo = 60001 };
      Assert.True(Lido.Localizar(Teste.Banco));
      Assert.Equal((60001, "Truck", 12000.5m, 45.25m), (Lido.CodPerfilVeiculo, Lido.Descricao, Lido.Capacidade, Lido.Cubagem));

      Assert.True(Perfil.IncluiDados(Teste.Linha("A", Linha("Carreta", "30000", "90.75")), Teste.Banco), Perfil.Erro.Count > 0 ? Perfil.Erro[0].ToString() : "");
      Assert.True(Lido.Localizar(Teste.Banco));
      Assert.Equal(("Carreta", 30000m, 90.75m), (Lido.Descricao, Lido.Capacidade, Lido.Cubagem));

      Assert.Single(new LdPerfilVeiculo().Pesquisa(60001, 30000m, 90.75m, "Carreta", Teste.Banco).Tables[0].Rows);

      // The delete keeps the full width, with zeros in the numeric fields.
      Assert.True(Perfil.IncluiDados(Teste.Linha("D", Linha("", "0", "0")), Teste.Banco));
      Assert.Empty(Teste.Consulta("SELECT * FROM ldp_ld_perfil_veiculo WHERE codPerfilVeiculo=60001").Rows);

      // A record too short for its fields is refused through Erro.
      Assert.False(Perfil.IncluiDados(Teste.Linha("I", "000000000060001"), Teste.Banco));
      // Only the class-and-method prefix of the first error is checked, not the wording after it.
      Assert.StartsWith("LdPerfilVeiculo.IncluiDados: ", Perfil.Erro[0].ToString());
    }
  }
}

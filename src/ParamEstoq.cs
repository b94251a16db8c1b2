using System;
using System.Collections;
using System.Data;
using dba;
using Util;

namespace Tabelas
{
    /// <summary>
    /// Maps one fixed-width record to ldp_param_estoq, keyed by the integer SeqParamCE. Instance
    /// state carries over between calls in the same way as the other table classes.
    /// </summary>
    public class ParamEstoq
    {
        /// <summary>
		/// Metodo que Incluir tabela ldp_param_estoq
		/// </summary>
		/// <param name="Banco</param>
		/// <returns>Retorna true caso sem erros
		/// 		 retorna false caso de erros</returns>
		public bool Incluir(String Banco)
		{
			Erros.Clear();
			if (!Validar("add",Banco))
			{
				return false;
			}
			Sql = "INSERT INTO ldp_param_estoq (SeqParamCE,UltPerFech,UltFechDia,ContabAte) "
				+ "     VALUES                 (@SeqParamCE,@UltPerFech,@UltFechDia,@ContabAte) ";
			
			dbAcess.addParam("@SeqParamCE",SeqParamCE);
			dbAcess.addParam("@UltPerFech",UltPerFech);
			dbAcess.addParam("@UltFechDia",UltFechDia);
			dbAcess.addParam("@ContabAte",ContabAte);

			dbAcess.execQueryUpdate(Sql,Banco);
			
			if (dbAcess.Erros.Count > 0)
			{
				Erros.Add("ParamEstoq.Incluir: " + dbAcess.Erros[0].ToString());
				return false;
			}
			
			return true;
		}
	
		/// <summary>
		/// Metodo que Modificar a tabela ldp_param_estoq
		/// </summary>
	/// <param name="Banco</param>
		/// <returns>Retorna true caso sem erros
		/// 		 retorna false caso de erros</returns>
		public bool Modificar(String Banco)
		{
			Erros.Clear();
			if (!Validar("mod",Banco))
			{
				return false;
			}
			Sql = "UPDATE ldp_param_estoq SET UltPerFech=@UltPerFech,UltFechDia=@UltFechDia,ContabAte=@ContabAte "
				+ " WHERE SeqParamCE=@SeqParamCE ";
			
			dbAcess.addParam("@SeqParamCE",SeqParamCE);
			dbAcess.addParam("@UltPerFech",UltPerFech);
			dbAcess.addParam("@UltFechDia",UltFechDia);
			dbAcess.addParam("@ContabAte",ContabAte);

			dbAcess.execQueryUpdate(Sql,Banco);
			
			if (dbAcess.Erros.Count > 0)
			{
				Erros.Add("ParamEstoq.Modificar: " + dbAcess.Erros[0].ToString());
				return false;
			}
			
			return true;
		}
		
		/// <summary>
		/// Metodo Excluir ldp_param_estoq
		/// </summary>
		/// <param name="Banco</param>
		/// <returns>Retorna true caso sem erros
		/// 		 retorna false caso de erros</returns>
		public bool Excluir(String Banco)
		{
			Erros.Clear();
			// A "del" status passes validation without a lookup. Deleting a key that does not
			// exist therefore succeeds.
			if (!Validar("del",Banco))
			{
				return false;
			}
			Sql = " DELETE FROM ldp_param_estoq "
				+ " WHERE SeqParamCE=@SeqParamCE ";
			
			dbAcess.addParam("@SeqParamCE",SeqParamCE);

			dbAcess.execQueryUpdate(Sql,Banco);
			
			if (dbAcess.Erros.Count > 0)
			{
				Erros.Add("ParamEstoq.Excluir: " + dbAcess.Erros[0].ToString());
				return false;
			}
			
			return true;
		}

        /// <summary>
		/// Metodo que Valida as Procedures de ldp_param_estoq
		/// </summary>
		/// <param name="String">Banco
		/// <param name="String">Status, (add,mod,del)</param>
		/// <returns>Retorna true caso sem erros
		/// 		 retorna false caso de erros</returns>
		private Boolean Validar(String Status,String Banco)
		{
			Erros.Clear();
			DataSet DataSetLocal = new DataSet();
			if (Status=="mod")
			{
				if (DsParamEstoq.Tables.Count == 0)
				{
					Erros.Add("ParamEstoq.Validar: O Metodo Localizar deve ser executado antes do Modificar");
					return false;
				}
				if (DsParamEstoq.Tables[0].Rows.Count == 0)
				{
					Erros.Add("ParamEstoq.Validar: ParamEstoq nao encontrado");
					return false;
				}
			}
			
			if (Status=="add")
			{
				DataSetLocal = new DataSet();
				Sql = "SELECT SeqParamCE FROM ldp_param_estoq "
					+ " WHERE SeqParamCE=" + SeqParamCE.ToString() + " ";
				DataSetLocal = dbAcess.execSql(Sql,Banco);
				if (dbAcess.Erros.Count>0)
				{
					Erros.AddRange(dbAcess.Erros);
					return false;
				}
				if (DataSetLocal.Tables[0].Rows.Count>0)
				{
					Erros.Add("ParamEstoq.Validar: ParamEstoq ja cadastrado");
					return false;
				}
			}
			
			return true;
		}
		
		/// <summary>
		/// Metodo Localizar ldp_param_estoq
		/// </summary>
		/// <param name="String">Banco
		/// <returns>Retorna true caso sem erros
		/// 		 retorna false caso de erros</returns>
		public bool Localizar(String Banco)
		{
			DsParamEstoq.Clear();
			Erros.Clear();
			Sql = "SELECT * FROM ldp_param_estoq "
				+ " WHERE SeqParamCE=" + SeqParamCE.ToString() + " ";
			// The result set replaces the cached DataSet. Validar("mod") checks only that this
			// holds a row, so Modificar must follow a successful Localizar.
			DsParamEstoq = dbAcess.execSql(Sql,Banco);
			if (dbAcess.Erros.Count>0)
			{
				Erros.Add("ParamEstoq.Localizar: " + dbAcess.Erros[0].ToString());
				return false;
			}
			
			if (!CarregaAtributos())
			{
				return false;
			}
			
			return true;	
		}
		
		/// <summary>
		/// Metodo para gravar os dados recebidos do arquivo para a tabela.
		/// </summary>
		/// <param name="String">Dados recebidos do arquivo a ser importado.
		/// <param name="String">Banco de dados a ser inserido
		/// <returns>Retorna true caso sem erros
		/// 				 retorna false caso de erros</returns>
		public bool IncluiDados(DataRow drDados,String Banco)
		{
			bool Registro = false;
			
			//SeqParamCE
			try
			{
				SeqParamCE = Funcoes.getInt(drDados["Dados"].ToString().Substring(0,5)); 
			}
			catch (Exception e)
			{
				Erro.Clear();
				Erro.Add("Ext-ParamEstoq.IncluiDados: " +  e.Message.ToString());
				return false;
			}

			// Only the code "D" deletes. Every other code inserts or updates, depending on whether
			// Localizar finds the key.
			if (drDados["Operacao"].ToString()=="D")
			{
				if (!Excluir(Banco))
				{
					return false;
				}
				return true;
			}
			//inicio => Somente se não for Delete
			if (Localizar(Banco))
			{
				Registro = true;
			}

			// The lookup above has already loaded the stored values. These assignments replace
			// them with the file values before the write.
			try 
			{
				//UltPerFech
				UltPerFech = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(5,7)); 
				//UltFechDia
				UltFechDia = Funcoes.convData(drDados["Dados"].ToString().Substring(12,10)); 
				//ContabAte
				ContabAte = Funcoes.convData(drDados["Dados"].ToString().Substring(22,10)); 
			} 
			catch (Exception e)
			{
				// This prefix differs from the class's other error messages. Callers that match on
				// message text should not expect the "ParamEstoq." form here.
				Erro.Add("Ext-ParamEstoq.IncluiDados: " +  e.Message.ToString());
				return false;
			}

			if (!Registro)
			{
				if (!Incluir(Banco))
				{
					return false;
				}
			}
			else 
			{
				if (!Modificar(Banco))
				{
					return false;
				}
			}
			//fim => Somente se não for Delete
			
			return true;
		}

		/// <summary>
		/// Propriedade do Campo SeqParamCE
		/// </summary
		public int SeqParamCE
		{
			get{return _SeqParamCE;}
			set{_SeqParamCE = value;}
		}
		/// <summary>
		/// Propriedade do Campo UltPerFech
		/// </summary
		public String UltPerFech
		{
			get{return _UltPerFech;}
			set{_UltPerFech = value;}
		}
		/// <summary>
		/// Propriedade do Campo UltFechDia
		/// </summary
		public DateTime UltFechDia
		{
			get{return _UltFechDia;}
			set{_UltFechDia = value;}
		}
		/// <summary>
		/// Propriedade do Campo ContabAte
		/// </summary
		public DateTime ContabAte
		{
			get{return _ContabAte;}
			set{_ContabAte = value;}
		}

		
		/// <summary>
		/// Campo que armazena as Erros do sistema
		/// </summary>
		public ArrayList Erro
		{
			get { return Erros; }
			set { Erros = value; }
		}
		/// <summary>
		/// Funcao que Carrega Atributos.
		/// </summary>
		/// <returns>Retorna true caso sem erros
		/// 				 retorna false caso de erros</returns>
		private bool CarregaAtributos()
		{
			// Reporting "not found" as false is how IncluiDados decides to insert rather than
			// update.
			if (DsParamEstoq.Tables.Count == 0)
			{
				Erros.Add("ParamEstoq.CarregaAtributos: Nenhum registro foi encontrado");
				return false;
			}
			if (DsParamEstoq.Tables[0].Rows.Count == 0)
			{
				Erros.Add("ParamEstoq.CarregaAtributos: Nenhum registro foi encontrado");
				return false;
			}
			try 
			{
				SeqParamCE = Funcoes.getInt(DsParamEstoq.Tables[0].Rows[0]["SeqParamCE"]);
				UltPerFech = Funcoes.getString(DsParamEstoq.Tables[0].Rows[0]["UltPerFech"]);
				// Dates read back from the table go through the same convData call used for the
				// file text.
				UltFechDia = Funcoes.convData(DsParamEstoq.Tables[0].Rows[0]["UltFechDia"]);
				ContabAte = Funcoes.convData(DsParamEstoq.Tables[0].Rows[0]["ContabAte"]);
			} 
			catch (Exception e)
			{
				Erros.Add("ParamEstoq.CarregaAtributos: " +  e.Message);
				return false;
			}
			return true;
		}
		///<summary>
		///Declaracao de objeto para usar comandos Sql
		///</summary>
		String Sql = "";
		/// <summary>
		/// Declaracao de objeto para acesso ao banco de dados
		/// </summary>
		DbAcesso dbAcess = new DbAcesso();
		/// <summary>
		/// Declaracao de objeto para usar DataSet na tabela ldp_param_estoq
		/// </summary>
		DataSet DsParamEstoq = new DataSet();
		/// <summary>
		/// Declaracao de objeto para armazenar Erros de tratamento
		/// </summary>
		ArrayList Erros = new ArrayList();
		/// <summary>
		/// Control
		/// </summary>
		Funcoes Funcoes = new Funcoes();

		/// <summary>
		/// Atributo do Campo SeqParamCE
		/// </summary
		private int _SeqParamCE = 0;
		/// <summary>
		/// Atributo do Campo UltPerFech
		/// </summary
		private String _UltPerFech = "";
		/// <summary>
		/// Atributo do Campo UltFechDia
		/// </summary
		private DateTime _UltFechDia;
		/// <summary>
		/// Atributo do Campo ContabAte
		/// </summary
		private DateTime _ContabAte;
	}
}

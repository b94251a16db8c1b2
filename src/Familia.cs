/*
 * Keeps one row of ldp_familia in memory, keyed by the text code FmCodigo and carrying Descricao
 * and CodComprado, and writes it through DbAcesso to the database named by Banco. Each call
 * reports failure by returning false or null, with messages collected in the list exposed as Erro.
 * Localizar must run before Modificar, because Validar only allows the update once DsFamilia holds
 * the located row. IncluiDados reads a fixed-width import line and, from its operation flag and
 * whether the code already exists, deletes, inserts or updates.
 */
using System;
using System.Collections;
using System.Data;
using Util;
using dba;




	namespace Tabelas		
	{
   	 public class Familia
	 {

	    private String Sql = "";
        private DbAcesso dbAcess = new DbAcesso();
        private DataSet DsFamilia = new DataSet();
        private ArrayList Erros = new ArrayList();
        private Funcoes Funcoes = new Funcoes();

        private String _FmCodigo = "";
		private String _Descricao = "";
		private String _CodComprado = "";

		public bool Incluir(string Banco)
		{  
            Erros.Clear();
										
			// For "add", Validar looks up FmCodigo and refuses a code that already exists, so the
			// INSERT only runs for a new key.
			if (!Validar("add",Banco)) 
				return false;				
			
			Sql  = "INSERT INTO ldp_familia (FmCodigo,Descricao,CodComprado) ";
			Sql += "     VALUES              (@FmCodigo,@Descricao,@CodComprado) ";

			dbAcess.addParam("@FmCodigo",FmCodigo);
			dbAcess.addParam("@Descricao",Descricao);
			dbAcess.addParam("@CodComprado",CodComprado);
			
			dbAcess.execQueryUpdate(Sql,Banco);
			// DbAcesso signals failure through its own error list instead of an exception; only
			// its first message is kept, prefixed with the method name.
			if (dbAcess.Erros.Count > 0)
			{
				Erros.Add("Familia.Incluir: "+dbAcess.Erros[0].ToString());							
				return false;
			}

			return true;																							 			
		}  

		public bool Modificar(string Banco)
		{ 
            Erros.Clear();
			
			if (!Validar("mod",Banco)) 
				return false;
									
			// Only the two non-key columns change; the row is found by FmCodigo, so an unknown
			// code updates nothing.
			Sql  = "UPDATE ldp_familia SET Descricao=@Descricao,CodComprado=@CodComprado ";
			Sql += " WHERE FmCodigo=@FmCodigo ";

			dbAcess.addParam("@FmCodigo",FmCodigo);
			dbAcess.addParam("@Descricao",Descricao);
			dbAcess.addParam("@CodComprado",CodComprado);
						
			dbAcess.execQueryUpdate(Sql,Banco);
			if (dbAcess.Erros.Count > 0)
			{
				Erros.Add("Familia.Modificar: "+dbAcess.Erros[0].ToString());							
				return false;
			}

			return true;																							 			
        }  

		public bool Excluir(string Banco)
		{ 
            Erros.Clear();
			
			// "del" matches neither check in Validar and always passes, so no existence test
			// happens before the DELETE.
			if (!Validar("del",Banco)) 
				return false;
									
			Sql  = " DELETE FROM ldp_familia ";
			Sql += " WHERE  FmCodigo=@FmCodigo";

			dbAcess.addParam("@FmCodigo",FmCodigo);
						
			dbAcess.execQueryUpdate(Sql,Banco);
			if (dbAcess.Erros.Count > 0)
			{
				Erros.Add("Familia.Excluir: "+dbAcess.Erros[0].ToString());							
				return false;
			}

			return true;																							 			
        }  

        /// <summary>
        /// "mod" needs a row in DsFamilia from an earlier lookup, "add" needs the code not to be
        /// stored yet, and any other status is accepted. Database errors from the duplicate check
        /// are all copied into Erros.
        /// </summary>
        private bool Validar(String Status, String Banco)
		{
            
            Erros.Clear();


            DataSet dsTemp;

            if (Status == "mod")
			{ 
				if(DsFamilia.Tables.Count == 0) 
				{
					Erros.Add("Familia.Validar: O Metodo Localizar deve ser executado antes do Modificar");							
					return false;   	
		   		}

				if(DsFamilia.Tables[0].Rows.Count == 0) 
				{
					Erros.Add("Familia.Validar: Familia nao encontrado");
					return false;   	
		   		}	
				
			}

			if (Status == "add")
			{ 
				dsTemp = new DataSet();
				
				Sql  = "SELECT FmCodigo FROM ldp_familia ";
                Sql += " WHERE FmCodigo='" + EscapaTexto(FmCodigo) + "' ";

                dsTemp = dbAcess.execSql(Sql, Banco);
				if(dbAcess.Erros.Count > 0) 
				{
					Erros.AddRange(dbAcess.Erros);   	
					return false;   	
		   		}

				if(dsTemp.Tables[0].Rows.Count > 0) 
				{
					Erros.Add("Familia.Validar: Familia ja cadastrado");
					return false;   	
		   		}			
			}
			
			return true;


		}  
		
		public DataSet Pesquisa(string codFamilia, string Banco)
		{
										
			Erros.Clear();
			
			Sql  = "SELECT * FROM ldp_familia ";
			Sql += " WHERE FmCodigo='"+EscapaTexto(codFamilia)+"' ";

            // Replacing DsFamilia here means a successful Pesquisa also unlocks Modificar, though
            // the properties keep their previous values.
            DsFamilia = dbAcess.execSql(Sql,Banco);
			if (dbAcess.Erros.Count > 0)
			{
				Erros.Add("Familia.Pesquisar: "+dbAcess.Erros[0].ToString());							
				return null;
			}	
			
			return DsFamilia;
		}

		public bool Localizar(string Banco)
		{
										
			DsFamilia = new DataSet();
			Erros.Clear();
			
			Sql  = "SELECT * FROM ldp_familia ";
			Sql += " WHERE FmCodigo='" + EscapaTexto(FmCodigo) + "' ";

			DsFamilia = dbAcess.execSql(Sql,Banco);
			if (dbAcess.Erros.Count > 0)
			{
				Erros.Add("Familia.Localizar: "+dbAcess.Erros[0].ToString());							
				return false;
			}

			// Returns false when no row came back, which IncluiDados reads as a new code that
			// needs an insert.
			if(!CarregaAtributos())
				return false;

			return true;
		}

		public bool IncluiDados(DataRow drDados,string Banco)
		{
			bool modifica = false;


			try
			{
				// The key is read before the operation test because a delete needs only the key. A
				// line shorter than 8 characters throws, and Erro is cleared so that message
				// stands alone.
				this.FmCodigo = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(0, 8));
			}
			catch (Exception e)
			{
				Erro.Clear();
				Erro.Add("Familia.IncluiDados: "+e.Message.ToString());
				return false;
			}
			
			if(drDados["Operacao"].ToString() == "D")
			{
				if(!Excluir(Banco))
					return false;	
								
				return true;
			}
			
			// This must come before the data fields are read, because CarregaAtributos replaces
			// Descricao and CodComprado with the stored values.
			if(Localizar(Banco))
				modifica = true;

			try
			{
				this.Descricao = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(8, 30));
				// Layout: characters 8 to 37 are the description and 38 to 49 are CodComprado, so
				// the line needs at least 50 characters. A failure here is added to any not-found
				// message left by Localizar.
				this.CodComprado = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(38, 12));
			} 
			catch (Exception e) 
			{
				Erro.Add("Familia.IncluiDados: "+e.Message.ToString());							
				return false;   
			};			


			if(!modifica)
			{
				if(!Incluir(Banco))
					return false;
			}
			else
			{
				if(!Modificar(Banco))
					return false;
			}

				return true;
		}

		public String CodComprado
		{
			get
			{ 
				 return _CodComprado;
			}  

			set
			{ 
				_CodComprado = value;
			}  
		} 

		public String FmCodigo
		{
			get
			{ 
				 return _FmCodigo;
			}  

			set
			{ 
				_FmCodigo = value;
			}  
		} 

		public String Descricao
		{
			get
			{ 
				 return _Descricao;
			}  

			set
			{ 
				_Descricao = value;
			}  
		} 

		public ArrayList Erro
		{
			get
			{ 
				 return Erros;
			}  

			set
			{ 
				Erros = value;
			}  
		} 


		private bool CarregaAtributos()
		{

			if(DsFamilia.Tables.Count == 0) 
			{
				Erros.Add("Familia.CarregaAtributos: Nenhum registro foi encontrado");											
				return false; 
			}

			if(DsFamilia.Tables[0].Rows.Count == 0) 
			{
				Erros.Add("Familia.CarregaAtributos: Nenhum registro foi encontrado");											
				return false; 
			}
			
			try 
			{

                FmCodigo = Funcoes.getString(DsFamilia.Tables[0].Rows[0]["FmCodigo"]);				
                Descricao = Funcoes.getString(DsFamilia.Tables[0].Rows[0]["Descricao"]);				
                CodComprado = Funcoes.getString(DsFamilia.Tables[0].Rows[0]["CodComprado"]);				

			} 
			catch (Exception e) 
			{
				Erros.Add("Familia.CarregaAtributos: "+e.Message);											
				return false; 
			}
				
			return true;
			
		}

		/// <summary>
		/// Doubles single quotes for use inside a quoted SQL literal; null becomes an empty string.
		/// </summary>
		private static String EscapaTexto(String valor)
		{
			if (valor == null)
				return "";

			return valor.Replace("'", "''");
		}

		}
	}
